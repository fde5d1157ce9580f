// Stand-in for the BASIC dialect's runtime library (namespace Dbasic.EnhancedControls): real
// Windows Forms controls with the members the compiled program calls, and the binding of their
// events to the program's subs.
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public interface IEnhancedControl
	{
		void AddRunTimeEvent(string eventName, string subName);
	}

	public class CEnhancedObject
	{
		public Hashtable htShemotAzamim = new Hashtable();

		public CEnhancedObject(b4p owner)
		{
		}

		public static b4p Owner()
		{
			return (b4p)Thread.GetData(Thread.GetNamedDataSlot("b4p"));
		}

		// Runs the program's sub of that name with as many of the arguments as it takes.
		public static void Raise(string subName, params string[] args)
		{
			if (subName == null)
				return;
			MethodInfo sub = typeof(b4p).GetMethod(subName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			object[] values = new object[sub.GetParameters().Length];
			Array.Copy(args, values, values.Length);
			sub.Invoke(Owner(), values);
		}

		public void AddRunTimeEvent(object control, string name, string eventName, string subName)
		{
			string key = name + "." + eventName;
			htShemotAzamim[key] = subName;
			EventHandler handler = delegate { Raise((string)htShemotAzamim[key]); };
			if (eventName == "click" && control is MenuItem)
				((MenuItem)control).Click += handler;
			else if (eventName == "click")
				((Control)control).Click += handler;
			else if (eventName == "lostfocus")
				((Control)control).LostFocus += handler;
			else if (eventName == "keypress")
				((Control)control).KeyPress += delegate(object sender, KeyPressEventArgs e) { Raise((string)htShemotAzamim[key], e.KeyChar.ToString()); };
		}
	}

	public class CEnhancedForm : Form, IEnhancedControl
	{
		private string closeSub;
		private string showSub;

		public void AddRunTimeEvent(string eventName, string subName)
		{
			if (eventName == "close")
				closeSub = subName;
			else if (eventName == "show")
				showSub = subName;
		}

		public void show()
		{
			b4p owner = CEnhancedObject.Owner();
			if (owner.mainForm == null)
				owner.mainForm = this;
			owner.shownForm = this;
			Show();
			Activate();
			CEnhancedObject.Raise(showSub);
		}

		public void close()
		{
			Close();
		}

		// A form other than the main one is only hidden, so that it can be shown again.
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			CEnhancedObject.Raise(closeSub);
			if (this != CEnhancedObject.Owner().mainForm && e.CloseReason != CloseReason.ApplicationExitCall)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}

	public class CEnhancedLabel : Label
	{
	}

	public class CEnhancedButton : Button
	{
	}

	public class CEnhancedTextBox : TextBox
	{
	}

	public class CEnhancedPanel : Panel
	{
	}

	public class CEnhancedMenu : MenuItem
	{
	}

	public class CEnhancedCombo : ComboBox, IEnhancedControl
	{
		private string selectionSub;

		public CEnhancedCombo()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			selectionSub = subName;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			CEnhancedObject.Raise(selectionSub, SelectedIndex.ToString(b4p.cul), SelectedIndex < 0 ? "" : Items[SelectedIndex].ToString());
		}
	}

	public class CEnhancedListBox : ListBox, IEnhancedControl
	{
		public bool selectionEvent = true;
		private string selectionSub;

		public void AddRunTimeEvent(string eventName, string subName)
		{
			selectionSub = subName;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (selectionEvent)
				CEnhancedObject.Raise(selectionSub, SelectedIndex.ToString(b4p.cul), SelectedIndex < 0 ? "" : Items[SelectedIndex].ToString());
		}
	}

	public class CEnhancedNumUpDown : NumericUpDown, IEnhancedControl
	{
		private string valueSub;

		public CEnhancedNumUpDown()
		{
			Maximum = 999;
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			valueSub = subName;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			CEnhancedObject.Raise(valueSub);
		}
	}

	public class CEnhancedTable : DataGridView, IEnhancedControl
	{
		public DataTable dataTable = new DataTable();
		private string selectionSub;

		public CEnhancedTable()
		{
			AutoGenerateColumns = false;
			ReadOnly = true;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			RowHeadersVisible = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			DataSource = dataTable;
		}

		public void AddRunTimeEvent(string eventName, string subName)
		{
			selectionSub = subName;
		}

		public void AddCol(Type type, string name, int width, bool sortable)
		{
			dataTable.Columns.Add(name, type);
			DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
			column.Name = name;
			column.HeaderText = name;
			column.DataPropertyName = name;
			column.SortMode = sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
			if (width > 0)
				column.Width = width;
			else
				column.Visible = false;
			Columns.Add(column);
		}

		public void AddRow(object[] values)
		{
			dataTable.Rows.Add(values);
		}

		public object GetCell(string colName, int row, bool asText)
		{
			string text = dataTable.Rows[row][colName].ToString();
			if (asText)
				return text;
			return double.Parse(text, b4p.cul);
		}

		public void SetCell(string colName, int row, object value)
		{
			dataTable.Rows[row][colName] = value;
		}

		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
				CEnhancedObject.Raise(selectionSub, Columns[e.ColumnIndex].Name, e.RowIndex.ToString(b4p.cul));
		}
	}
}
