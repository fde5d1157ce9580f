/*
 * Manages the spell and skill parts of a character sheet form: copying spells from the
 * listboxspellsa list into the character's listboxspellsh list, adding skills by class, resetting
 * the character, and showing or exporting spell description files. Most handlers share one shape:
 * the work runs in a try block, any exception goes to ShowError with the handler's name, and the
 * result is always the empty string. Lists are walked with a counter kept as culture-formatted
 * text in var__main_i and mirrored in a double, so every step parses and reformats it with cul.
 * The class-based menus read the shared fields var__main_class and var__main_level. The spell-file
 * readers use the htStreams table by opening a stream under a key, using it, then closing it and
 * removing that key.
 */
using System;
using System.Windows.Forms;

namespace Dbasic
{
	#pragma warning disable 2214
	public partial class b4p
	{
		private string __main_buttonaddspell_click()
		{
			string functionReturnValue = "";
			string var__main_i = "";
			double doubleTemp0 = 0;
			double var__main_upper_limitx = 0;
			bool var__main_duplicate = false;
			try{
				//To see if no spell is selected in the list box
				if (__main_listboxspellsa.SelectedIndex == - 1){
					// MessageBox.Show waits until the box is dismissed; its result is turned into
					// a string and dropped, and the method then returns with nothing added.
					Convert.ToString(MessageBox.Show("Select a spell to add first!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
				}
				else {
					//check for uniqueness
					var__main_i = Convert.ToString(0);
					// An empty character spell list gives an upper limit of -1, so the scan below
					// is skipped and the selected spell is added at once.
					var__main_upper_limitx = __main_listboxspellsh.Items.Count - 1;
					doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):(double) 0;
					while (doubleTemp0 <= var__main_upper_limitx)
					{
						// Duplicates are found by exact, case-sensitive equality of the item
						// texts, so "Light (1)" and "light (1)" would both be let in.
						if (__main_listboxspellsh.Items[!String.IsNullOrEmpty(var__main_i)?(int) ( Double.Parse(var__main_i, cul)):0].ToString() == __main_listboxspellsa.Items[(int) __main_listboxspellsa.SelectedIndex].ToString()){
							Convert.ToString(MessageBox.Show("Spell already added!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
							var__main_duplicate = true;
							break;
						}
						// Advances the counter by parsing var__main_i, adding one and writing it
						// back with cul, so the loop test and the item index both read the new
						// value: "2" becomes 3 and then "3".
						doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul)+ 1:0 + 1;
                        var__main_i = doubleTemp0.ToString(cul);
					}
					// The flag decides the add, not the loop exit, because the loop also ends
					// normally when no match is found; the sort then runs on every successful add.
					if (!var__main_duplicate){
						//no duplicate found
						__main_listboxspellsh.Items.Add(__main_listboxspellsa.Items[(int) __main_listboxspellsa.SelectedIndex].ToString());
						//auto sort new list
						__main_sortspells();
					}
				}
				return functionReturnValue;
			}
			catch (Exception __ex){
				// Any exception, such as an index error from the lists, is reported through
				// ShowError under this handler's name and the empty result is returned.
				ShowError(__ex, "_main_buttonaddspell_click");
			}
			return functionReturnValue;
		}
		private string __main_buttondelspell_click()
		{
			string functionReturnValue = "";
			try{
				// Nothing is removed unless an entry in the character's spell list (spellsh) is
				// selected.
				if (__main_listboxspellsh.SelectedIndex == - 1){
					Convert.ToString(MessageBox.Show("Select a spell to add first!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
				}
				else {
					// selectionEvent is cleared before RemoveAt and set again after it, so any
					// code that checks this flag sees the selection change caused by the removal
					// as happening while the flag is off.
					__main_listboxspellsh.selectionEvent = false;
					__main_listboxspellsh.Items.RemoveAt((int) __main_listboxspellsh.SelectedIndex);
					__main_listboxspellsh.selectionEvent = true;
				}
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_buttondelspell_click");
			}
			return functionReturnValue;
		}
		private string __main_numhp_valuechanged()
		{
			try{
				// Any change to the hit point control recalculates the whole character through
				// __main_calculatechar.
				__main_calculatechar();
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_numhp_valuechanged");
			}
			return "";
		}
		private string __main_buttonunskill_click()
		{
			try{
				// Adds the text box contents exactly as typed, with no duplicate or empty check,
				// unlike __main_addskill.
				__main_listskillsh.Items.Add(__main_textunskill.Text);
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_buttonunskill_click");
			}
			return "";	}
		private string __main_menureset_click()
		{
			string functionReturnValue = "";
			string var__main_astring = "";
			string var__main_i = "";
			double doubleTemp0 = 0;
			double var__main_upper_limitx = 0;
			try{
				// The dialog result is cast to int and kept as text; DialogResult.No has the value
				// 7, so the comparison below cancels the reset when the user answers No and any
				// other answer goes ahead.
				var__main_astring = Convert.ToString((int) MessageBox.Show("Reset " + __main_textname.Text + ", are you really sure?", "GreyChar", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1), cul);
				if (LCompareEqual(var__main_astring, "7")){
					functionReturnValue = "";
					return functionReturnValue;
				}
				else {
					// Every field below is overwritten with a fixed default, starting with the
					// name.
					__main_textname.Text = "Blankety Blank";
					// The creation date becomes the current time, formatted with dateFormat and
					// cul.
					__main_textboxcreated.Text = new DateTime(DateTime.Now.Ticks).ToString(dateFormat, cul);
					__main_textboxrace.Text = "Human";
					__main_comboclass.SelectedIndex = 0;
					__main_textboxparental.Text = "";
					__main_textboxage.Text = "21";
					__main_textboxoc.Text = "";
					// The seven attribute combo boxes are all set to index 10, while the class
					// combo above goes back to its first entry.
					__main_combostr.SelectedIndex = 10;
					__main_comboint.SelectedIndex = 10;
					__main_combowis.SelectedIndex = 10;
					__main_combocon.SelectedIndex = 10;
					__main_combodex.SelectedIndex = 10;
					__main_combocha.SelectedIndex = 10;
					__main_combomag.SelectedIndex = 10;
					__main_textxp.Text = "0";
					// Clears rows 1 to 9 of var__main_weapons: column 1 becomes "0" and column 3 a
					// single space; row 0 and the other columns are left as they are.
					var__main_i = "1";
					var__main_upper_limitx = 9;
					doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):(double) 0;
					while (doubleTemp0 <= var__main_upper_limitx)
					{
						var__main_weapons[(int) (!String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):0), 1] = Convert.ToString(0);
						var__main_weapons[(int) (!String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):0), 3] = " ";
						doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul)+ 1:0 + 1;
                        var__main_i = doubleTemp0.ToString(cul);
					}
					__main_textboxarmour.Text = "None";
					__main_comboboxac.SelectedIndex = 0;
					// Hit points go to 10 and spell points to 0, both the skill and spell lists
					// are emptied, and the description, equipment, items and language boxes get
					// fixed default texts.
					__main_numhp.Value = 10;
					__main_listskillsh.Items.Clear();
					__main_numspellpoints.Value = 0;
					__main_listboxspellsh.Items.Clear();
					__main_textboxdesc.Text = "Hair and eyes, probably";
					__main_textboxequip.Text = "Nose plugs, ear plugs";
					__main_textboxitems.Text = "-";
					__main_textboxlangs.Text = "Common";
					// Recalculates from the reset values and then runs the save handler, so the
					// reset character is written out before the confirmation box appears.
					__main_calculatechar();
					__main_buttonsave_click();
					Convert.ToString(MessageBox.Show("Character reset", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
					functionReturnValue = "";
				}
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_menureset_click");
			}
			return functionReturnValue;
		}
		private string __main_menuclassskills_click()
		{
			try{
				//add class skills
				bool var__main_tfound = false;
				// Dispatches on the shared class name; each branch adds that class's skills
				// through __main_addskill, which skips any skill already held, so running this
				// menu twice adds nothing new.
				string var__main_swlabel = var__main_class;
				while (true){
					if (var__main_swlabel == "Archer"){
						__main_addskill("Concealment Rural");
						// Level gates use strict greater-than on var__main_level parsed with cul,
						// so level 5 passes the "> 4" test and level 4 does not; an empty level
						// skips every gated skill, and a non-numeric one makes Double.Parse throw
						// into the catch after the ungated skills are already added.
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 4){
							__main_addskill("Silent Move Rural");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 6){
							__main_addskill("+20% Bow Range");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 8){
							__main_addskill("+1 Dex");
						}
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Assassin"){
						__main_addskill("Assassination");
						__main_addskill("Concealment Urban");
						__main_addskill("Disguise");
						__main_addskill("Shadowing");
						__main_addskill("Silent Move Urban");
						__main_addskill("Poison Lore");
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Barbarian"){
						__main_addskill("Survival");
						__main_addskill("Follow Trail");
						// A Barbarian at level 7, for example, gets Survival, Follow Trail,
						// Concealment Rural, Animal Training and Find Traps, but not Climbing,
						// which needs level 9 or more.
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 2){
							__main_addskill("Concealment Rural");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 4){
							__main_addskill("Animal Training");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 6){
							__main_addskill("Find Traps");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 8){
							__main_addskill("Climbing");
						}
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Battlemage"){
						// Battlemage gates run from "> 2" up to "> 10" with no "> 9" step, so
						// levels 9 and 10 give the same list and Write scrolls needs level 11 or
						// more.
						__main_addskill("Sense Sorcery");
						__main_addskill("Read/Write");
						__main_addskill("Evaluate");
						__main_addskill("Armour Proficiency: Studded Leather");
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 2){
							__main_addskill("Voice Cast");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 3){
							__main_addskill("Two-Handed Fighting");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 4){
							__main_addskill("Flee");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 5){
							__main_addskill("Armour Proficiency: Chainmail");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 6){
							__main_addskill("Extra Weapon Skill");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 7){
							__main_addskill("Rage: Max damage after 5 rounds");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 8){
							__main_addskill("Armour Proficiency: Platemail");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 10){
							__main_addskill("Write scrolls");
						}
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Druid"){
						__main_addskill("Plant Lore");
						__main_addskill("Dowsing");
						__main_addskill("Identify Plants");
						__main_addskill("Follow Trail");
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Paladin"){
						__main_addskill("Immune to Disease");
						__main_addskill("Detect Evil");
						__main_addskill("Turn Undead at Lvl-2");
						__main_addskill("Lay on Hands");
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Priest"){
						__main_addskill("Read/Write");
						__main_addskill("Turn Undead");
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Ranger"){
						__main_addskill("Silent Move Rural");
						__main_addskill("Spot Traps");
						__main_addskill("Tracking");
						__main_addskill("Shadowing");
						__main_addskill("Set Traps");
						bool var__main_tfound1 = false;
						// The Ranger's inner switch compares the level as text: only exactly "8"
						// adds the druid spell entry, so "9" or "08" add nothing more; an empty
						// level is turned into "0" and then ends the loop through the else branch.
						string var__main_sw1label = var__main_level;
						while (true){
							if (var__main_sw1label == "8"){
								__main_addskill("Spells as L1 Druid");
								var__main_tfound1 = true;
							}
							else if (var__main_sw1label == ""){
								var__main_sw1label = "0";
								continue;
							}
							else {
								var__main_tfound1 = true;
							}
							if (var__main_tfound1 || var__main_sw1label != ""){
								break;
							}
							else
								var__main_sw1label = "0";
						}
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Rider"){
						__main_addskill("Ride");
						__main_addskill("+2 with any weapon when mounted");
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 4){
							__main_addskill("+2 damage when mounted");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 6){
							__main_addskill("Horse Training");
							__main_addskill("Animal Care");
						}
						if (!String.IsNullOrEmpty(var__main_level) && Double.Parse(var__main_level, cul)> 8){
							__main_addskill("Combination");
						}
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Sorcerer"){
						__main_addskill("Sense Sorcery");
						__main_addskill("Read/Write");
						__main_addskill("Evaluate");
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Thief"){
						__main_addskill("Concealment Urban");
						__main_addskill("Palm Object");
						__main_addskill("Pick Pockets");
						__main_addskill("Climbing");
						__main_addskill("Flee");
						__main_addskill("Spot Traps");
						__main_addskill("Pick Locks");
						bool var__main_tfound11 = false;
						// The Backstab choice compares the level as text, so an empty, padded or
						// non-numeric level such as "" or "04" also lands in the x5 branch.
						string var__main_sw11label = var__main_level;
						while (true){
							// Levels 1 to 4 give x3, levels 5 to 8 give x4 and any other level
							// gives x5.
							if (var__main_sw11label == "1" || var__main_sw11label == "2" || var__main_sw11label == "3" || var__main_sw11label == "4"){
								__main_addskill("Backstab x3");
								var__main_tfound11 = true;
							}
							else if (var__main_sw11label == "5" || var__main_sw11label == "6" || var__main_sw11label == "7" || var__main_sw11label == "8"){
								__main_addskill("Backstab x4");
								var__main_tfound11 = true;
							}
							else {
								__main_addskill("Backstab x5");
								var__main_tfound11 = true;
							}
							if (var__main_tfound11 || var__main_sw11label != ""){
								break;
							}
							else
								var__main_sw11label = "0";
						}
						var__main_tfound = true;
					}
					else if (var__main_swlabel == ""){
						var__main_swlabel = "0";
						continue;
					}
					else {
						var__main_tfound = true;
					}
					// Every non-empty branch sets var__main_tfound, so this test always breaks
					// after one pass; the loop only repeats through the continue used for an empty
					// name.
					if (var__main_tfound || var__main_swlabel != ""){
						break;
					}
					else
						var__main_swlabel = "0";
				}
				return "";
			}
			catch(Exception __ex){
				ShowError(__ex, "_main_menuclassskills_click");
			}
			return "";
		}
		private string __main_addskill(string var__main_astemp)
		{
			string functionReturnValue = "";
			string var__main_i = "";
			double doubleTemp0 = 0;
			double var__main_upper_limitx = 0;
			double doubleTemp1 = 0;
			double var__main_upper_limitx1 = 0;
			try{
				//ensure skill not double entered
				var__main_i = Convert.ToString(0);
				// First pass: stop without any change if the skill text is already in the
				// character's skill list (listskillsh), with each item compared through
				// RCompareEqual.
				var__main_upper_limitx = __main_listskillsh.Items.Count - 1;
				doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):(double) 0;
				while (doubleTemp0 <= var__main_upper_limitx)
				{
					if (RCompareEqual(__main_listskillsh.Items[!String.IsNullOrEmpty(var__main_i)?(int) ( Double.Parse(var__main_i, cul)):0].ToString(), var__main_astemp)){
						functionReturnValue = "";
						return functionReturnValue;
					}
					doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul)+ 1:0 + 1;
                    var__main_i = doubleTemp0.ToString(cul);
				}
				//check for skill on skill list, add it
				var__main_i = Convert.ToString(0);
				// Second pass: if the name is in the listskillsa list, that entry is selected and
				// __main_buttonaddskill_click is called, so the add goes through that button's
				// handler and not through a direct Items.Add.
				var__main_upper_limitx1 = __main_listskillsa.Items.Count - 1;
				doubleTemp1 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):(double) 0;
				while (doubleTemp1 <= var__main_upper_limitx1)
				{
					if (RCompareEqual(__main_listskillsa.Items[!String.IsNullOrEmpty(var__main_i)?(int) ( Double.Parse(var__main_i, cul)):0].ToString(), var__main_astemp)){
						__main_listskillsa.SelectedIndex = !String.IsNullOrEmpty(var__main_i)?(int) ( Double.Parse(var__main_i, cul)):0;
						__main_buttonaddskill_click();
						functionReturnValue = "";
						return functionReturnValue;
					}
					doubleTemp1 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul)+ 1:0 + 1;
                    var__main_i = doubleTemp1.ToString(cul);
				}
				//a non predefined item, just add it
				__main_listskillsh.Items.Add(var__main_astemp);
				// After the plain-text add, the selection-changed handler is called with "0" and
				// "0" as its two arguments.
				__main_listskillsh_selectionchanged(Convert.ToString(0), Convert.ToString(0));
				functionReturnValue = "";
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_addskill");
			}
			return functionReturnValue;
		}
		private string __main_menuclassweapons_click()
		{
			string functionReturnValue = "";
			try{
				//add weapons
				bool var__main_tfound = false;
				// Same dispatch shape as the skills menu, but each branch only shows a message
				// with the class's weapon allowance; nothing on the form or in var__main_weapons
				// is changed. This list also has Fighter, Martial Artist and Sword Cultist, and an
				// unknown or empty class shows no message.
				string var__main_swlabel = var__main_class;
				while (true){
					if (var__main_swlabel == "Archer"){
						Convert.ToString(MessageBox.Show("Bow or Crossbow, 2 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Assassin"){
						Convert.ToString(MessageBox.Show("2 medium, 1 small, Blowpipe", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Barbarian"){
						Convert.ToString(MessageBox.Show("2 large, 1 medium", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Battlemage"){
						Convert.ToString(MessageBox.Show("1 large, 1 medium, 1 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Druid"){
						Convert.ToString(MessageBox.Show("1 medium", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Fighter"){
						Convert.ToString(MessageBox.Show("1 large, 1 medium, 1 small, shield", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Martial Artist"){
						Convert.ToString(MessageBox.Show("1 medium, 1 small, Unarmed", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Paladin"){
						Convert.ToString(MessageBox.Show("2 large, 1 medium, shield", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Priest"){
						Convert.ToString(MessageBox.Show("1 medium, 1 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Ranger"){
						Convert.ToString(MessageBox.Show("1 large, 1 small, 1 any, shield", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Rider"){
						Convert.ToString(MessageBox.Show("1 large, 1 medium, 1 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Sorcerer"){
						Convert.ToString(MessageBox.Show("1 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Sword Cultist"){
						Convert.ToString(MessageBox.Show("Katana, 1 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == "Thief"){
						Convert.ToString(MessageBox.Show("2 small", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
						var__main_tfound = true;
					}
					else if (var__main_swlabel == ""){
						var__main_swlabel = "0";
						continue;
					}
					else {
						var__main_tfound = true;
					}
					if (var__main_tfound || var__main_swlabel != ""){
						break;
					}
					else
						var__main_swlabel = "0";
				}
				functionReturnValue = "";
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_menuclassweapons_click");
			}
			return functionReturnValue;
		}
		private string __main_buttonspellqa_click()
		{
			string functionReturnValue = "";
			string var__main_stemp = "";
			try{
				// Works on the selected entry of the listboxspellsa list;
				// __main_buttonspellqh_click does the same for the character's list, and both hand
				// the item text to __main_spellquery.
				if (__main_listboxspellsa.SelectedIndex == - 1){
					Convert.ToString(MessageBox.Show("Select a spell for details lookup!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
					functionReturnValue = "";
					return functionReturnValue;
				}
				var__main_stemp = __main_listboxspellsa.Items[(int) __main_listboxspellsa.SelectedIndex].ToString();
				//do spell lookup
				__main_spellquery(var__main_stemp);
				functionReturnValue = "";
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_buttonspellqa_click");
			}
			return functionReturnValue;
		}
		private string __main_spellquery(string var__main_sname)
		{
			string functionReturnValue = "";
			string var__main_slength = "";
			string var__main_sname1 = "";
			try{
				// The file name is cut from the item text with Other.SubString, starting at 0 and
				// passing the index of the first "(" minus one: for "Sleep (2)" the "(" is at 6
				// and 5 is passed; with no "(" IndexOf gives -1 and -2 is passed.
				var__main_slength = Convert.ToString(var__main_sname.IndexOf("(", 0), cul);
				var__main_sname1 = Other.SubString(var__main_sname, 0, !String.IsNullOrEmpty(var__main_slength)?(int) ( Double.Parse(var__main_slength, cul)- 1):0 - 1);
				// The file is looked for as spells\<name>.gcl under b4pdir; a missing file is
				// reported and the method returns before any stream is opened.
				var__main_sname = "spells\\" + var__main_sname1 + ".gcl";
				if (!System.IO.File.Exists(System.IO.Path.Combine(b4pdir, var__main_sname))){
					Convert.ToString(MessageBox.Show("File " + var__main_sname + " not found", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
					functionReturnValue = "";
					return functionReturnValue;
				}
				//open file
				htStreams.Add("_main_sl1", new CStreamReader(System.IO.Path.Combine(b4pdir, var__main_sname), System.Text.Encoding.ASCII));
				//read file
				__main_textspelldetail.Text = ((System.IO.StreamReader) htStreams["_main_sl1"]).ReadToEnd();
				//process file close
				if (htStreams.Contains("_main_sl1")) {
					((IStream) htStreams["_main_sl1"]).Close();
					// The reader is closed and its key removed right after the read, so
					// "_main_sl1" is free again for the next query or for the spellbook export,
					// which opens its readers under the same key.
					htStreams.Remove("_main_sl1");
					GC.Collect();
				}
				// Collapsing the selection to position 0 shows the text from its start with
				// nothing highlighted when the detail form opens.
				__main_textspelldetail.SelectionStart = 0;
				__main_textspelldetail.SelectionLength = 0;
				//show spell detail form
				__main_formspelldetail.show();
				functionReturnValue = "";
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_spellquery");
			}
			return functionReturnValue;
		}
		private string __main_buttonspellqh_click()
		{
			string functionReturnValue = "";
			string var__main_stemp = "";
			try{
				if (__main_listboxspellsh.SelectedIndex == - 1){
					Convert.ToString(MessageBox.Show("Select a spell for details lookup!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
					functionReturnValue = "";
					return functionReturnValue;
				}
				var__main_stemp = __main_listboxspellsh.Items[(int) __main_listboxspellsh.SelectedIndex].ToString();
				//do spell lookup
				__main_spellquery(var__main_stemp);
				functionReturnValue = "";
				return functionReturnValue;
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_buttonspellqh_click");
			}
			return functionReturnValue;
		}
		private string __main_formarmour_show()
		{
			// Returns the empty string with no other effect.
			try{
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_formarmour_show");
			}
			return "";
		}
		/// <summary>
		/// Returns the empty string with no other effect.
		/// </summary>
		private string __main_formbasics_show()
		{
			try{
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_formbasics_show");
			}
			return "";
		}
		/// <summary>
		/// Returns the empty string with no other effect.
		/// </summary>
		private string __main_formnotes_close()
		{
			try{
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_formnotes_close");
			}
			return "";
		}
		private string __main_menumagtospell_click()
		{
			try{
				// Copies the shared var__main_magic value into the spell point control: empty text
				// gives 0, and the parsed double is cut to an int, so "7.9" becomes 7. A value
				// outside the control's Minimum and Maximum makes NumericUpDown throw, which the
				// catch reports.
				__main_numspellpoints.Value = (int) ( !String.IsNullOrEmpty(var__main_magic)?Double.Parse(var__main_magic, cul):0);
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_menumagtospell_click");
			}
			return "";
		}
		/// <summary>
		/// The argument is never read; the method returns the empty string.
		/// </summary>
		private string __main_status(string var__main_svalue)
		{
			try{
				return "";
			}
			catch (Exception __ex){
				ShowError(__ex, "_main_status");
			}
			return "";
		}
		private string __main_menuexpspell_click()
		{
			string functionReturnValue = "";
			string var__main_htmlfile = "";
			string var__main_slength = "";
			string var__main_sname = "";
			string var__main_i = "";
			double doubleTemp0 = 0;
			double var__main_upper_limitx = 0;
			string var__main_elem = "";
			string var__main_buffer_tline = "";
			try{
				// Shows the wait cursor while every spell file is read and the book is written.
				Cursor.Current = Cursors.WaitCursor;
				// The output path is characters\<name>-Spellbook.htm under b4pdir, built from the
				// name box text as typed.
				var__main_htmlfile = "characters\\" + __main_textname.Text + "-Spellbook.htm";
				// Recalculates and saves the character before writing, so the export follows the
				// same state as the saved file.
				__main_calculatechar();
				__main_buttonsave_click();
				//Create output file
				htStreams.Add("_main_sp1", new CStreamWriter(System.IO.Path.Combine(b4pdir, var__main_htmlfile), false, System.Text.Encoding.ASCII));
				//assemble home
				((System.IO.StreamWriter) htStreams["_main_sp1"]).WriteLine("<html><body>");
				((System.IO.StreamWriter) htStreams["_main_sp1"]).WriteLine("<h1>Spell Book - " + __main_textname.Text + "</h1>");
				var__main_i = Convert.ToString(0);
				// Walks the character's spell list (spellsh) in order; an empty list gives an
				// upper limit of -1, so the book then holds only the heading and the closing tags.
				var__main_upper_limitx = __main_listboxspellsh.Items.Count - 1;
				doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul):(double) 0;
				while (doubleTemp0 <= var__main_upper_limitx)
				{
					var__main_elem = __main_listboxspellsh.Items[!String.IsNullOrEmpty(var__main_i)?(int) ( Double.Parse(var__main_i, cul)):0].ToString();
					// Same name cutting as __main_spellquery: the index of the first "(" minus one
					// is passed to Other.SubString, and the result names both the file and the
					// heading.
					var__main_slength = Convert.ToString(var__main_elem.IndexOf("(", 0), cul);
					var__main_sname = Other.SubString(var__main_elem, 0, !String.IsNullOrEmpty( var__main_slength)?(int) (Double.Parse(var__main_slength, cul)- 1):0 - 1);
					var__main_elem = "spells\\" + var__main_sname + ".gcl";
					// A missing spell file is reported for that spell alone and the loop goes on
					// with the next one.
					if (!System.IO.File.Exists(System.IO.Path.Combine(b4pdir, var__main_elem))){
						Convert.ToString(MessageBox.Show("Spell file for " + __main_listboxspellsh.Items[!String.IsNullOrEmpty(var__main_i)?(int) ( Double.Parse(var__main_i, cul)):0].ToString() + " is missing or misnamed!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
					}
					else {
						((System.IO.StreamWriter) htStreams["_main_sp1"]).WriteLine("<h3>" + var__main_sname + "</h3>");
						// Each spell's reader uses the same "_main_sl1" key as __main_spellquery
						// and is closed and removed below before the next spell is opened.
						htStreams.Add("_main_sl1", new CStreamReader(System.IO.Path.Combine(b4pdir, var__main_elem), System.Text.Encoding.ASCII));
						// The first two lines of each spell file are read and discarded before
						// copying starts; a null read is stored in the shared field
						// var__main_tline as the "@eof@" marker.
						var__main_buffer_tline = ((System.IO.StreamReader) htStreams["_main_sl1"]).ReadLine();
						var__main_tline = ((var__main_buffer_tline) == null)?"@eof@":var__main_buffer_tline;
						var__main_buffer_tline = ((System.IO.StreamReader) htStreams["_main_sl1"]).ReadLine();
						var__main_tline = ((var__main_buffer_tline) == null)?"@eof@":var__main_buffer_tline;
						//write output
						do {
							// Copies the remaining lines one by one until ReadLine gives null,
							// which is seen as "@eof@".
							var__main_buffer_tline = ((System.IO.StreamReader) htStreams["_main_sl1"]).ReadLine();
							var__main_tline = ((var__main_buffer_tline) == null)?"@eof@":var__main_buffer_tline;
							// Blank lines are dropped, and each kept line gets a trailing <br> so
							// the text keeps its line breaks in the HTML.
							if ( !LCompareEqual(var__main_tline, "") &&  !LCompareEqual(var__main_tline, "@eof@")){
								((System.IO.StreamWriter) htStreams["_main_sp1"]).WriteLine(var__main_tline + "<br>");
							}
						}
						while ( !LCompareEqual(var__main_tline, "@eof@"));
						//process file close
						if (htStreams.Contains("_main_sl1")) {
							((IStream) htStreams["_main_sl1"]).Close();
							htStreams.Remove("_main_sl1");
							GC.Collect();
						}
					}
					doubleTemp0 = !String.IsNullOrEmpty(var__main_i)?Double.Parse(var__main_i, cul)+ 1:0 + 1;
                    var__main_i = doubleTemp0.ToString(cul);
				}
				//close it off
				((System.IO.StreamWriter) htStreams["_main_sp1"]).WriteLine("</body></html>");
				//file cleanup
				if (htStreams.Contains("_main_sp1")) {
					((IStream) htStreams["_main_sp1"]).Close();
					htStreams.Remove("_main_sp1");
					GC.Collect();
				}
				Cursor.Current = Cursors.Default;
				// The success message is shown only after the book writer is closed and the normal
				// cursor is back.
				Convert.ToString(MessageBox.Show(__main_textname.Text + " spellbook exported to HTM", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1));
				functionReturnValue = "";
				return functionReturnValue;
			}
			catch (Exception __ex){
				// On any failure both the book writer and a spell reader that may still be open
				// are closed and their keys removed, so a later export or query can add them
				// again.
				foreach (string var__main_key in new string[] {"_main_sp1", "_main_sl1"}) {
					if (htStreams.Contains(var__main_key)) {
						((IStream) htStreams[var__main_key]).Close();
						htStreams.Remove(var__main_key);
					}
				}
				ShowError(__ex, "_main_menuexpspell_click");
			}
			return functionReturnValue;
		}
	}
	#pragma warning restore 2214
}
