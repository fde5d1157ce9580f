/*
 * Test harness that runs the compiled program and drives its controls by name. Run.Start makes a
 * thread whose two timers tick inside the program's message loop. One timer runs the test's steps,
 * one per tick, once the main form is ready; the other answers every visible message box and
 * records its text in Messages. Lookups, clicks and selections all go through App.htControls under
 * the "__main_" prefix. Helpers such as Equip, AddSpell and Xp chain several clicks into one user
 * action. After the last step the main form is closed, and a step's failure is rethrown on the
 * test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dbasic;

namespace Program.Tests
{
	// Starts the real program on its own STA thread; a timer started first runs each step inside
	// the program's message loop and answers its message boxes, recording their texts.
	public sealed class Run
	{
		/// <summary>
		/// All paths the tests read or write are resolved against this folder.
		/// </summary>
		public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// AnswerBox fills this on the program's thread. Said and Errors read it, both within a
		/// step and after Start returns.
		/// </summary>
		public readonly List<string> Messages = new List<string>();
		// Given a message box's text, the caption of the button to click; null clicks the first.
		public Func<string, string> Answer = text => null;
		/// <summary>
		/// Set on each tick of the step timer from the thread's "b4p" data slot, the same slot that
		/// CEnhancedObject.Owner reads.
		/// </summary>
		public b4p App;

		public static string PathOf(string name)
		{
			return Path.Combine(Dir, name);
		}

		/// <summary>
		/// Returns the folder to having no saved characters: the output folders, LastChar.gcx and
		/// temp.txt are removed, then an empty characters folder is made again. File.Delete does
		/// not throw when the file is missing.
		/// </summary>
		public static void Clean()
		{
			foreach (string folder in new[] { "characters", "SpellWeb" })
			{
				if (Directory.Exists(PathOf(folder)))
					Directory.Delete(PathOf(folder), true);
			}
			File.Delete(PathOf("LastChar.gcx"));
			File.Delete(PathOf("temp.txt"));
			Directory.CreateDirectory(PathOf("characters"));
		}

		/// <summary>
		/// Controls are keyed as "__main_" plus their name, which is the key
		/// Other.FixRuntimeControlName builds for module "_main". An unknown name gives null for a
		/// class type, and a wrong T throws InvalidCastException.
		/// </summary>
		public T Get<T>(string name)
		{
			return (T)App.htControls["__main_" + name];
		}

		public string Text(string name)
		{
			return Get<Control>(name).Text;
		}

		public void Click(string name)
		{
			object control = App.htControls["__main_" + name];
			if (control is MenuItem)
				((MenuItem)control).PerformClick();
			else
				((Button)control).PerformClick();
		}

		/// <summary>
		/// Setting SelectedIndex reaches the control's selection sub through the stub's
		/// OnSelectedIndexChanged. An index of -1 clears the selection, and any other index outside
		/// the list throws.
		/// </summary>
		public void Select(string name, int index)
		{
			object control = App.htControls["__main_" + name];
			if (control is ComboBox)
				((ComboBox)control).SelectedIndex = index;
			else
				((ListBox)control).SelectedIndex = index;
		}

		/// <summary>
		/// An item that is not in the list gives an IndexOf of -1, so a mistyped item clears the
		/// selection instead of failing.
		/// </summary>
		public void SelectText(string name, string item)
		{
			ListControl control = Get<ListControl>(name);
			IList<object> items = control is ComboBox ? ((ComboBox)control).Items.Cast<object>().ToList() : ((ListBox)control).Items.Cast<object>().ToList();
			Select(name, items.Select(i => i.ToString()).ToList().IndexOf(item));
		}

		public List<string> Items(string name)
		{
			object control = App.htControls["__main_" + name];
			IEnumerable<object> items = control is ComboBox ? ((ComboBox)control).Items.Cast<object>() : ((ListBox)control).Items.Cast<object>();
			return items.Select(i => i.ToString()).ToList();
		}

		// The message texts that the action raises.
		public List<string> Said(Action act)
		{
			int before = Messages.Count;
			// Messages raised by act are already recorded when act returns. act runs within a
			// tick, and any message box it opens is answered by the other timer while the box
			// waits.
			act();
			return Messages.Skip(before).ToList();
		}

		/// <summary>
		/// Scores map in the order Str, Int, Wis, Con, Dex, Cha, Mag, and passing fewer than seven
		/// sets only the first combos. The index is score minus 3, so 17 selects index 14.
		/// </summary>
		public void Scores(params int[] scores)
		{
			string[] combos = { "combostr", "comboint", "combowis", "combocon", "combodex", "combocha", "combomag" };
			for (int i = 0; i < scores.Length; i++)
				Select(combos[i], scores[i] - 3);
		}

		// Chooses a row of the weapons grid as a click on its first cell does.
		public void ChooseRow(int row)
		{
			// OnCellClick is protected, so it is called by reflection. The call still dispatches
			// to CEnhancedTable's override, which raises the grid's selection sub with column 0's
			// name and the row. The row is not checked against the rows present.
			typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get<DataGridView>("tablewpn"), new object[] { new DataGridViewCellEventArgs(0, row) });
		}

		public void Equip(int row, string weapon, string note)
		{
			Click("menuwnew");
			ChooseRow(row);
			SelectText("comboboxwpn", weapon);
			Get<TextBox>("textboxwpnnote").Text = note;
			Click("buttonwpndone");
		}

		public void AddSpell(string list, string spell)
		{
			Click("menuspells");
			SelectText("combospelltable", list);
			SelectText("listboxspellsa", spell);
			Click("buttonaddspell");
		}

		public void Xp(string xp)
		{
			Click("menustats");
			Get<TextBox>("textxp").Text = xp;
			Click("buttoncalcxp");
		}

		public bool MenusEnabled()
		{
			return Get<MenuItem>("menuscreens").Enabled && Get<MenuItem>("menufiles").Enabled;
		}

		/// <summary>
		/// Error reports are told apart from other messages only by this opening text.
		/// </summary>
		public List<string> Errors()
		{
			return Messages.Where(m => m.StartsWith("An error occurred")).ToList();
		}

		// A run from no saved characters that must raise no error report.
		public static Run Fresh(params Action<Run>[] steps)
		{
			Clean();
			Run result = new Run().Start(steps);
			// Xunit.Assert is named in full because this file has no using directive for Xunit.
			Xunit.Assert.Empty(result.Errors());
			return result;
		}

		/// <summary>
		/// Steps run only once the main form is visible and its title ends with " v7.5". If the
		/// program ends by itself, for example when an error report is answered No, the remaining
		/// steps never run and Start still returns normally.
		/// </summary>
		public Run Start(params Action<Run>[] steps)
		{
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				// Two timers: a timer does not tick again while its own tick runs, and a step's
				// message boxes must be answered while the step waits on them.
				System.Windows.Forms.Timer answers = new System.Windows.Forms.Timer { Interval = 20 };
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
				int next = 0;
				answers.Tick += delegate
				{
					// Only a visible form whose type is named MessageBoxForm counts as a message
					// box.
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
					if (box != null)
						AnswerBox(box);
				};
				timer.Tick += delegate
				{
					App = (b4p)Thread.GetData(Thread.GetNamedDataSlot("b4p"));
					if (App == null || App.mainForm == null || !App.mainForm.Visible || !App.mainForm.Text.EndsWith(" v7.5"))
						return;
					try
					{
						if (next < steps.Length)
							steps[next++](this);
						else
						{
							// After the last step, closing the main form has to end the program,
							// because Start goes on only once the b4p constructor returns.
							timer.Stop();
							App.mainForm.Close();
						}
					}
					catch (Exception e)
					{
						// Only the first failure is kept, and the remaining steps are skipped, so
						// the next tick closes the main form.
						failure = failure ?? e;
						next = steps.Length;
					}
				};
				answers.Start();
				timer.Start();
				// The constructor runs the program on this thread and returns when it ends. Both
				// timers tick only inside its message loop.
				new b4p(new string[0]);
				timer.Stop();
				answers.Stop();
			});
			// Windows Forms controls and dialogs need a single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// A run that has not ended after 30 seconds fails the test.
			if (!thread.Join(30000))
				throw new TimeoutException("the program did not end");
			if (failure != null)
				throw new Exception("step failed; messages: " + string.Join(" | ", Messages), failure);
			return this;
		}

		private void AnswerBox(Form box)
		{
			Type type = box.GetType();
			string text = (string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
			Button[] buttons = ((Button[])type.GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box)).Where(b => b != null).ToArray();
			Messages.Add(text);
			// The text is read from the box's private field msgbox_text, and null button slots are
			// dropped. Captions are compared with '&' removed, because '&' marks the access key.
			// An answer that names no button makes First throw.
			string wanted = Answer(text);
			(wanted == null ? buttons[0] : buttons.First(b => b.Text.Replace("&", "") == wanted)).PerformClick();
		}
	}
}
