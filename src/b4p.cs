/*
 * Runs a form-based program on a single UI thread. Main builds one instance, and its constructor
 * sets defaults and thread data slots, then calls initialize, _globals and __main_app_start in
 * that order before entering the message loop for whichever form ends up in shownForm. Controls,
 * timers and lists are registered by key in htControls, and open streams in htStreams; ShowError
 * and CloseProgram walk these tables to pause timers or to tear everything down. The quitFlag
 * field links the two: once CloseProgram or a declined error prompt sets it, ShowError returns
 * true at once without asking again.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Dbasic.EnhancedControls;

namespace Dbasic
{
	public partial class @b4p {
		/// <summary>
		/// Closed by ShowError when the user declines to continue; CloseProgram closes every other
		/// form but leaves this one open.
		/// </summary>
		public CEnhancedForm mainForm;
		/// <summary>
		/// Stays null unless set elsewhere, and then the constructor never enters Application.Run.
		/// CloseProgram sets it back to null.
		/// </summary>
		public EnhancedControls.CEnhancedForm shownForm = null;
		public Color transColor = Color.Violet;
		public SolidBrush foreBrush = new SolidBrush(Color.Violet);
		public System.Collections.Hashtable htSubs = new System.Collections.Hashtable();
		/// <summary>
		/// Shared registry of controls and other objects, keyed by name. AddRuntimeEvent looks
		/// names up here, ShowError scans it for running timers, and CloseProgram disposes and
		/// clears it.
		/// </summary>
		public CHtControls htControls = new CHtControls();
		public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
		public string sender = "";
		public EnhancedControls.CEnhancedObject CEnhancedObject = null;
		/// <summary>
		/// Invariant comparers, so comparisons give the same order whatever culture the machine
		/// uses.
		/// </summary>
		public System.Collections.CaseInsensitiveComparer caseNotCompare = System.Collections.CaseInsensitiveComparer.DefaultInvariant;
		public System.Collections.Comparer caseCompare = System.Collections.Comparer.DefaultInvariant;
		public CCompareNumbers numbersCompare = new CCompareNumbers();
		/// <summary>
		/// Both factors are the constant 1, so multiplying by them leaves a value unchanged.
		/// </summary>
		public const double fixX = 1d;
		public const double fixY = 1d;
		/// <summary>
		/// Set by CloseProgram or by answering No in ShowError; after that, ShowError returns true
		/// without showing a prompt.
		/// </summary>
		public bool quitFlag = false;
		/// <summary>
		/// Used for ToLower calls so that lower-casing keys and formats does not depend on the
		/// machine's culture.
		/// </summary>
		public static System.Globalization.CultureInfo cul = System.Globalization.CultureInfo.InvariantCulture;
		Other Other = null;
		object[] localVars = null;
		private string[] var__main_args;

		/// <summary>
		/// Form, control and menu fields are null here and are expected to be assigned before
		/// __main_app_start uses them, for example __main_formbasics and __main_tablewpn.
		/// </summary>
		private CEnhancedForm __main_formarmour;
		private CEnhancedCombo __main_comboboxaceg;
		private CEnhancedLabel __main_labellochits;
		private CEnhancedNumUpDown __main_numhp;
		private CEnhancedLabel __main_labelhp;
		private CEnhancedCombo __main_comboboxac;
		private CEnhancedLabel __main_label16;
		private CEnhancedLabel __main_labeldexbonus;
		private CEnhancedTextBox __main_textboxarmour;
		private CEnhancedLabel __main_label15;
		private CEnhancedLabel __main_label21;
		private CEnhancedForm __main_formnotes;
		private CEnhancedTextBox __main_textboxdesc;
		private CEnhancedTextBox __main_textboxlangs;
		private CEnhancedLabel __main_label20;
		private CEnhancedTextBox __main_textboxitems;
		private CEnhancedTextBox __main_textboxequip;
		private CEnhancedLabel __main_label12;
		private CEnhancedLabel __main_label13;
		private CEnhancedLabel __main_label14;
		private CEnhancedForm __main_formskills;
		private CEnhancedLabel __main_label26;
		private CEnhancedLabel __main_label25;
		private CEnhancedLabel __main_label24;
		private CEnhancedButton __main_buttonunskill;
		private CEnhancedTextBox __main_textunskill;
		private CEnhancedLabel __main_labelskilldetails;
		private CEnhancedButton __main_buttondelskill;
		private CEnhancedButton __main_buttonaddskill;
		private CEnhancedListBox __main_listskillsh;
		private CEnhancedListBox __main_listskillsa;
		private CEnhancedMenu __main_menuclassskills;
		private CEnhancedForm __main_formtemplates;
		private CEnhancedButton __main_buttonoktemplate;
		private CEnhancedListBox __main_listboxtemplates;
		private CEnhancedLabel __main_label29;
		private CEnhancedForm __main_formspelldetail;
		private CEnhancedTextBox __main_textspelldetail;
		private CEnhancedForm __main_formspells;
		private CEnhancedButton __main_testspells;
		private CEnhancedButton __main_buttonspellqh;
		private CEnhancedButton __main_buttonspellqa;
		private CEnhancedLabel __main_labelspellslevel;
		private CEnhancedNumUpDown __main_numspellpoints;
		private CEnhancedLabel __main_label28;
		private CEnhancedButton __main_buttondelspell;
		private CEnhancedButton __main_buttonaddspell;
		private CEnhancedListBox __main_listboxspellsh;
		private CEnhancedListBox __main_listboxspellsa;
		private CEnhancedCombo __main_combospelltable;
		private CEnhancedLabel __main_label27;
		private CEnhancedMenu __main_menumagtospell;
		private CEnhancedForm __main_formweapongrid;
		private CEnhancedLabel __main_label34;
		private CEnhancedLabel __main_label33;
		private CEnhancedLabel __main_label31;
		private CEnhancedLabel __main_label22;
		private CEnhancedPanel __main_panelwpn;
		private CEnhancedButton __main_buttonwpncancel;
		private CEnhancedButton __main_buttonwpndone;
		private CEnhancedTextBox __main_textboxwpnnote;
		private CEnhancedLabel __main_label30;
		private CEnhancedCombo __main_comboboxwpn;
		private CEnhancedLabel __main_label32;
		private CEnhancedTable __main_tablewpn;
		private CEnhancedLabel __main_labelsti;
		private CEnhancedLabel __main_labeldodge;
		private CEnhancedMenu __main_menuclassweapons;
		private CEnhancedForm __main_formstats;
		private CEnhancedButton __main_buttonroll;
		private CEnhancedButton __main_buttoncalcxp;
		private CEnhancedTextBox __main_textxp;
		private CEnhancedLabel __main_statresults;
		private CEnhancedCombo __main_combomag;
		private CEnhancedCombo __main_combocha;
		private CEnhancedCombo __main_combodex;
		private CEnhancedCombo __main_combocon;
		private CEnhancedCombo __main_combowis;
		private CEnhancedCombo __main_comboint;
		private CEnhancedCombo __main_combostr;
		private CEnhancedLabel __main_label2;
		private CEnhancedLabel __main_label3;
		private CEnhancedLabel __main_label4;
		private CEnhancedLabel __main_label5;
		private CEnhancedLabel __main_label6;
		private CEnhancedLabel __main_label7;
		private CEnhancedLabel __main_label8;
		private CEnhancedLabel __main_label9;
		private CEnhancedLabel __main_labellevel;
		private CEnhancedForm __main_formspellbook;
		private CEnhancedLabel __main_labelspelldetail;
		private CEnhancedListBox __main_listboxspellbook;
		private CEnhancedForm __main_formbasics;
		private CEnhancedTextBox __main_textboxcreated;
		private CEnhancedButton __main_buttonbook;
		private CEnhancedButton __main_buttonc8;
		private CEnhancedButton __main_buttonc7;
		private CEnhancedButton __main_buttonc6;
		private CEnhancedButton __main_buttonc5;
		private CEnhancedTextBox __main_textboxoc;
		private CEnhancedLabel __main_label23;
		private CEnhancedButton __main_buttonrtf;
		private CEnhancedButton __main_buttonexpspell;
		private CEnhancedButton __main_buttonreset;
		private CEnhancedButton __main_buttonc4;
		private CEnhancedButton __main_buttonc3;
		private CEnhancedButton __main_buttonc2;
		private CEnhancedButton __main_buttonc1;
		private CEnhancedButton __main_buttonmenunotes;
		private CEnhancedButton __main_buttonmenuspells;
		private CEnhancedButton __main_buttonmenuskills;
		private CEnhancedButton __main_buttonmenuarmour;
		private CEnhancedButton __main_buttonmenustats;
		private CEnhancedButton __main_buttonmenuwnew;
		private CEnhancedLabel __main_label1;
		private CEnhancedTextBox __main_textboxage;
		private CEnhancedTextBox __main_textboxparental;
		private CEnhancedCombo __main_comboclass;
		private CEnhancedTextBox __main_textboxrace;
		private CEnhancedLabel __main_label11;
		private CEnhancedTextBox __main_textname;
		private CEnhancedLabel __main_label17;
		private CEnhancedLabel __main_label18;
		private CEnhancedLabel __main_label19;
		private CEnhancedLabel __main_label10;
		private CEnhancedMenu __main_menuscreens;
		private CEnhancedMenu __main_menustats;
		private CEnhancedMenu __main_menuwnew;
		private CEnhancedMenu __main_menuarmour;
		private CEnhancedMenu __main_menuskills;
		private CEnhancedMenu __main_menuspells;
		private CEnhancedMenu __main_menunotes;
		private CEnhancedMenu __main_menufiles;
		private CEnhancedMenu __main_menuxtree;
		private CEnhancedMenu __main_menurtf;
		private CEnhancedMenu __main_menuexpspell;
		private CEnhancedMenu __main_menuexportspells;
		private CEnhancedMenu __main_menuc1;
		private CEnhancedMenu __main_menuc2;
		private CEnhancedMenu __main_menuc3;
		private CEnhancedMenu __main_menuc4;
		private CEnhancedMenu __main_menureset;
		private CEnhancedMenu __main_menuc5;
		private CEnhancedMenu __main_menuc6;
		private CEnhancedMenu __main_menuc7;
		private CEnhancedMenu __main_menuc8;

		/// <summary>
		/// Arrays stay null until _globals allocates them at fixed sizes; two-dimensional ones are
		/// indexed [row, column].
		/// </summary>
		private string[] var__main_dicerolls;
		private string[] var__main_alfiles;
		private string[,] var__main_attexp;
		private string[,] var__main_sysres;
		private string[,] var__main_thaco;
		private string[,] var__main_xptable;
		private string[,] var__main_tnames;
		private string[,] var__main_spellstable;
		private string[] var__main_weapontable;
		private string[,] var__main_weapons;
		private string[,] var__main_weapongrid;
		private string[,] var__main_tempwpns;
		private string[] var__main_skillparse;
		private string[,] var__main_skills;
		private string[] var__main_spellslevel;

		[STAThread]
		private static void Main(string[] args) {
			new @b4p(args);
		}

		/// <summary>
		/// Startup exceptions from any of the steps below are caught at the end, reported in a
		/// message box, and the program then ends without running a message loop.
		/// </summary>
		public @b4p(string[] args) {
			try {
				CEnhancedObject = new EnhancedControls.CEnhancedObject(this);
				Other = new Other(this);
				// A default only: __main_app_start later replaces it with a day-first format.
				dateFormat = "MM/dd/yyyy";
				timeFormat = "HH:mm";
				tdRunning = Thread.CurrentThread;
				b4pdir = Application.StartupPath;
				cPPC = "false";
				alFormsDisplayOrder = new ArrayList();

				// Values are stored in named data slots of the current thread, so code on this
				// thread can read them by name. cPPC is "false", so bool.Parse stores false.
				Thread.SetData(Thread.GetNamedDataSlot("cPPC"), bool.Parse(cPPC));
				Thread.SetData(Thread.GetNamedDataSlot("optimized"), true);
				Thread.SetData(Thread.GetNamedDataSlot("b4p"), this);
				Thread.SetData(Thread.GetNamedDataSlot("version"), 6.9);
				var__main_args = args;
				// Order matters: _globals allocates the arrays and registers the list that
				// __main_app_start and later subs may use, and __main_app_start shows the first
				// form.
				initialize();
				_globals();
				__main_app_start();
				// Application.Run blocks until the message loop ends, for example when
				// CloseProgram calls Application.ExitThread.
				if (shownForm != null)
					Application.Run(shownForm);
			}
			catch( System.Exception e) {
				MessageBox.Show("Error loading program.\n"+e.Message, "Basic4ppc", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
			}
		}
		private System.Random rnd = new System.Random();
		public int screenY = 268;
		public int screenX = 238;
		public string icon = "";
		public static string cPPC;
		public string dateFormat;
		public string timeFormat;
		public System.Threading.Thread tdRunning;
		public string b4pdir;
		public System.Exception lastError;
		/// <summary>
		/// Every value must implement IStream, because CloseProgram casts each entry before closing
		/// it.
		/// </summary>
		public Hashtable htStreams = new Hashtable();
		public System.Collections.ArrayList alFormsDisplayOrder;
		/// <summary>
		/// If the registered object implements IEnhancedControl, it attaches the event itself.
		/// Otherwise CEnhancedObject is given the object and its name. A missing name passes null
		/// down the second path.
		/// </summary>
		private void AddRuntimeEvent(string name,string eventName,string subName) {
			if (htControls[name] is EnhancedControls.IEnhancedControl) {
				((EnhancedControls.IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName,subName);
			}
			else {
				CEnhancedObject.AddRunTimeEvent(htControls[name],name,eventName,subName);
			}
		}
		/// <summary>
		/// Treats the empty string and "0" as equal in either order, so CompareEqual("", "0") and
		/// CompareEqual("0", "") are both true. Any other pair needs exact, case-sensitive
		/// equality.
		/// </summary>
		public bool CompareEqual(string lSide,string rSide) { 
			if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == "")) {
				return true;
			}
			return (lSide == rSide);
		}
		/// <summary>
		/// One-sided version: only an empty left side matches "0" on the right. LCompareEqual("",
		/// "0") is true, but LCompareEqual("0", "") is false.
		/// </summary>
		public bool LCompareEqual(string lSide,string rSide) {
			if ((lSide == "" && rSide == "0")) {
				return true;
			}
			return (lSide == rSide);
		}
		/// <summary>
		/// Mirror of LCompareEqual: only "0" on the left matches an empty right side.
		/// </summary>
		public bool RCompareEqual(string lSide,string rSide) {
			if ((lSide == "0" && rSide == "")) {
				return true;
			}
			return (lSide == rSide);
		}
//-----------------start of subs----------------
		public bool ShowError(System.Exception ex,string subName) {
			Cursor.Current = Cursors.Default;
			if (quitFlag) return true;
			// Enabled timers are turned off while the prompt is open, so their ticks do not run
			// subs or raise more error prompts. The list keeps track of which ones to restart.
			System.Collections.ArrayList stoppedTimers = new System.Collections.ArrayList();
			object value;
			foreach(DictionaryEntry de in htControls) {
				value = de.Value;
				if (value is System.Windows.Forms.Timer && ((System.Windows.Forms.Timer)value).Enabled) {
					((System.Windows.Forms.Timer)value).Enabled = false;
					stoppedTimers.Add(value);
				}
			}
			if (MessageBox.Show("An error occurred on sub "+subName+".\r\n\r\n"+ex.Message+"\r\nContinue?" ,"Basic4ppc", MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1) == DialogResult.No) {
				// On No, the stopped timers are not restarted, and closing the main form ends the
				// message loop.
				quitFlag = true;
				if (mainForm != null) {
					mainForm.Close();
				}
				return true;
			}
			// Only timers that were running before the prompt are turned back on; timers that were
			// already disabled stay off.
			foreach(System.Windows.Forms.Timer timer in stoppedTimers) {
				timer.Enabled = true;
			}
			return false;
		}
		/// <summary>
		/// Setting quitFlag first makes any ShowError call during teardown return at once instead
		/// of prompting.
		/// </summary>
		public void CloseProgram() {
			quitFlag = true;
			shownForm = null;
			if (CEnhancedObject.htShemotAzamim != null) {
				CEnhancedObject.htShemotAzamim.Clear();
			}
			foreach(DictionaryEntry de in htStreams) {
				((IStream)de.Value).Close();
			}
			htStreams.Clear();
			object cControl;
			foreach(DictionaryEntry de in htControls) {
				cControl = de.Value;
				// The main form is skipped here, so it is not closed by this loop, although as an
				// IDisposable it is still disposed below. Timers are disabled before disposal so
				// they cannot fire again.
				if (cControl is CEnhancedForm && cControl != (object)mainForm) {
					((CEnhancedForm)cControl).Close();
				} else if (cControl is System.Windows.Forms.Timer) {
					((System.Windows.Forms.Timer)cControl).Enabled = false;
				}
				// Disposal errors are swallowed, so one failing object does not stop the rest from
				// being released.
				try {
					if (cControl != null && cControl is IDisposable)
						((IDisposable)cControl).Dispose();
				} catch { }
			}
			this.htControls.Clear();
			GC.Collect();
			// Ends the message loop started by Application.Run in the constructor, so the
			// constructor returns and Main ends.
			Application.ExitThread();
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Program variables start as "", which the CompareEqual family treats as equal to "0".
		/// </summary>
		private string var__main_strength = "";
		private string var__main_intelligence = "";
		private string var__main_wisdom = "";
		private string var__main_constitution = "";
		private string var__main_dexterity = "";
		private string var__main_charisma = "";
		private string var__main_magic = "";
		private string var__main_xp = "";
		private string var__main_level = "";
		private string var__main_class = "";
		private string var__main_race = "";
		private string var__main_ac = "";
		private string var__main_hp = "";
		private string var__main_tline = "";
		private string var__main_xpnext = "";
		private string var__main_magicplus = "";
		private string var__main_nonprof = "";
		private string var__main_thclass = "";
		private string var__main_charthaco = "";
		private string var__main_wname = "";
		private string var__main_windex = "";
		private string var__main_wresult = "";
		private string var__main_tagresult = "";
		private string var__main_hdtype = "";
		private string var__main_tempspellstable = "";
		private string var__main_rolledme = "";
		private string var__main_wgdex = "";
		private string var__main_progversion = "";

		/// <summary>
		/// Allocates the global arrays at fixed sizes, with each element null until filled, and
		/// registers a fresh ArrayList in htControls. The constructor calls it after initialize and
		/// before __main_app_start.
		/// </summary>
		private string _globals() {
			var__main_dicerolls = new string[5];
			var__main_alfiles = new string[50];
			var__main_attexp = new string[26, 16];
			var__main_sysres = new string[26, 3];
			var__main_thaco = new string[5, 40];
			var__main_xptable = new string[3, 51];
			var__main_tnames = new string[20, 3];
			var__main_spellstable = new string[6, 10];
			System.Collections.ArrayList arrayList1 = new System.Collections.ArrayList();
			// The key is "_" followed by the lower-cased result of Other.FixRuntimeControlName,
			// using the invariant culture.
			string arrayListKey = "_" + Dbasic.Other.FixRuntimeControlName("ArrayList1", "main").ToLower(cul);
			// Any earlier entry is removed first, so after Add the key holds only the new list.
			htControls.Remove(arrayListKey);
			htControls.Add(arrayListKey, arrayList1);
			var__main_weapontable = new string[17];
			var__main_weapons = new string[10, 4];
			var__main_weapongrid = new string[10, 7];
			var__main_tempwpns = new string[10, 8];
			var__main_skillparse = new string[3];
			var__main_skills = new string[300, 3];
			var__main_spellslevel = new string[5];
			return "";
		}

		/// <summary>
		/// Runs once at startup. Any exception is passed to ShowError, and the method still returns
		/// "", so the constructor goes on to check shownForm.
		/// </summary>
		private string __main_app_start() {
			try {
				var__main_progversion = "7.5";
				// Lower-casing gives "dd/mm/yyyy", and replacing every "m" then gives
				// "dd/MM/yyyy", a day-first format that overrides the constructor's "MM/dd/yyyy".
				dateFormat = ("dd/mm/yyyy".ToLower(cul)).Replace("m","M");

				// Data is loaded and __main_buttonload_click is run before the first form is
				// shown, so the form opens with that state already in place.
				__main_loaddata();
				__main_buttonload_click();
				__main_formbasics.show();
				__main_formbasics.Text = "GreyChar v" + var__main_progversion;

				// Four string columns are added in order: Name, Stats, Note and ID. ID has zero
				// width, so it holds a value without taking up visible space.
				__main_tablewpn.AddCol(typeof(string), "Name", 90, false);
				__main_tablewpn.AddCol(typeof(string), "Stats", 250, false);
				__main_tablewpn.AddCol(typeof(string), "Note", 150, false);
				__main_tablewpn.AddCol(typeof(string), "ID", 0, false);
				// Keeps the table's font family and style but sets the size to 8 points.
				__main_tablewpn.Font = new Font(__main_tablewpn.Font.Name, (float)8.0, __main_tablewpn.Font.Style);
				return "";
			}
			catch (Exception __ex__) {
				ShowError(__ex__, "_main_app_start");
				return "";
			}
		}
	}
}
