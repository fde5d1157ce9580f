/*
 * Saves the character in the checked slot (one of eight slot menu items) to a set of UTF-8 text
 * files under b4pdir. The handler first records the checked slot numbers in LastChar.gcx and
 * renames that slot's menu item and button to the entered name. It then writes the main sheet,
 * description, equipment, items, skills and spells files in that order. Each file is opened
 * through the shared htStreams table under a fixed key, and the key is closed and removed before
 * the next file reuses it. Before each file, the slot is worked out again from the same eight menu
 * items, so all six files get the same slot's names.
 */
using System;
using System.Text;
using System.IO;
namespace Dbasic
{
	public partial class b4p
	{
		/// <summary>
		/// Returns an empty string both when the save completes and when the catch handles an
		/// exception; the starting "0" is replaced on either path.
		/// </summary>
		private string __main_buttonsave_click()
		{
			// Holds the relative path of the next file to open. Each chain of eight checks below
			// can overwrite it, so when several slot items are checked, the highest-numbered one
			// decides.
			string number = "";
			// i and j are loop indexes kept as text and parsed back with the shared culture cul
			// each time they are used. The double counters carry the same values, and each step
			// writes the counter's new value back into i or j.
			string i = "";
			string j = "";
			// safetmp and safetmp2 hold the current weapons cell, so a null cell is written as an
			// empty line rather than dropped.
			string safetmp = "";
			string safetmp2 = "";
			double count, count2, count3, count4, count5, count6;
			string ret_ = "0";
			try
			{
				// Shows the wait cursor and disables the screens and files menus for the duration
				// of the save; both are restored at the end of the try block, or by the catch and
				// ShowError after an exception.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				__main_menuscreens.Enabled = false;
				__main_menufiles.Enabled = false;
				// Called before any file is opened, so whatever it updates is already in place
				// when the stat variables are read below.
				__main_calculatechar();
				// Gets one line for each checked slot item, in order from 1 to 8. With exactly one
				// item checked it holds a single number, and with none checked it is left empty.
				htStreams.Add("_main_q1", new CStreamWriter("" + Path.Combine(b4pdir,"LastChar.gcx"), false, Encoding.UTF8));
				if(__main_menuc1.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(1);
				}
				if(__main_menuc2.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(2);
				}
				if(__main_menuc3.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(3);
				}
				if(__main_menuc4.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(4);
				}
				if(__main_menuc5.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(5);
				}
				if(__main_menuc6.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(6);
				}
				if(__main_menuc7.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(7);
				}
				if(__main_menuc8.Checked)
				{
					((StreamWriter) htStreams["_main_q1"]).WriteLine(8);
				}
				// Closing and removing the key here lets the same table take a new stream for the
				// character files; only the key "_main_c1" is reused after this point.
				if (htStreams.Contains("_main_q1")) {((IStream) htStreams["_main_q1"]).Close(); htStreams.Remove("_main_q1"); GC.Collect();}
				if(__main_menuc1.Checked)
				{
					number = "characters" + "\\" + "char1.gcc";
					// The saved slot's menu item and button take the current name, so both show
					// the new name as soon as the save has run.
					__main_menuc1.Text = __main_textname.Text;
					__main_buttonc1.Text = __main_textname.Text;
				}
				if(__main_menuc2.Checked)
				{
					number = "characters" + "\\" + "char2.gcc";
					__main_menuc2.Text = __main_textname.Text;
					__main_buttonc2.Text = __main_textname.Text;
				}
				if(__main_menuc3.Checked)
				{
					number = "characters" + "\\" + "char3.gcc";
					__main_menuc3.Text = __main_textname.Text;
					__main_buttonc3.Text = __main_textname.Text;
				}
				if(__main_menuc4.Checked)
				{
					number = "characters" + "\\" + "char4.gcc";
					__main_menuc4.Text = __main_textname.Text;
					__main_buttonc4.Text = __main_textname.Text;
				}
				if(__main_menuc5.Checked)
				{
					number = "characters" + "\\" + "char5.gcc";
					__main_menuc5.Text = __main_textname.Text;
					__main_buttonc5.Text = __main_textname.Text;
				}
				if(__main_menuc6.Checked)
				{
					number = "characters" + "\\" + "char6.gcc";
					__main_menuc6.Text = __main_textname.Text;
					__main_buttonc6.Text = __main_textname.Text;
				}
				if(__main_menuc7.Checked)
				{
					number = "characters" + "\\" + "char7.gcc";
					__main_menuc7.Text = __main_textname.Text;
					__main_buttonc7.Text = __main_textname.Text;
				}
				if(__main_menuc8.Checked)
				{
					number = "characters" + "\\" + "char8.gcc";
					__main_menuc8.Text = __main_textname.Text;
					__main_buttonc8.Text = __main_textname.Text;
				}
				// Lines go out in a fixed order with no labels, so each value is known only by its
				// position: name, the seven ability values, class index, xp, race, AC index,
				// armour text and HP, then the weapon grid and the fields after it. Adding or
				// moving a line shifts every value that follows.
				htStreams.Add("_main_c1", new CStreamWriter("" + Path.Combine(b4pdir,number), false, Encoding.UTF8));
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textname.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_strength);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_intelligence);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_wisdom);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_constitution);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_dexterity);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_charisma);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_magic);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_comboclass.SelectedIndex.ToString(Dbasic.b4p.cul));
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_xp);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + var__main_race);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_comboboxac.SelectedIndex.ToString(Dbasic.b4p.cul));
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textboxarmour.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_numhp.Value.ToString(Dbasic.b4p.cul));
				// Writes weapon rows 1 to 6 with columns 1 to 3, row by row, for 18 lines in all.
				// For i=1 it writes cells [1,1], [1,2] and [1,3]; then j becomes "4" and the inner
				// loop stops. Row 0 and column 0 are never written.
				i = "1";
				for(count = (i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul)); count <= (6); )
				{
					j = "1";
					for(count2 = (j == "" ? 0 : double.Parse(j, Dbasic.b4p.cul)); count2 <= (3); )
					{
						((StreamWriter) htStreams["_main_c1"]).WriteLine((safetmp = var__main_weapons[(int)(i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul)),(int)(j == "" ? 0 : double.Parse(j, Dbasic.b4p.cul))]) == null ? "" : safetmp);
						// The new counter value is turned back into j, and the index expression on
						// the next pass parses that text again.
						j = ((count2 = count2 + 1)).ToString(Dbasic.b4p.cul);
					}
					i = ((count = count + 1)).ToString(Dbasic.b4p.cul);
				}
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textboxparental.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textboxage.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textboxcreated.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textboxlangs.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_numspellpoints.Value.ToString(Dbasic.b4p.cul));
				((StreamWriter) htStreams["_main_c1"]).WriteLine("wpns" + "-" + (7) + "-" + (9));
				// After the fixed marker line "wpns-7-9", rows 7 to 9 of the same grid follow with
				// columns 1 to 3, nine lines in all. Null cells are again written as empty lines.
				i = "7";
				for(count3 = (i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul)); count3 <= (9); )
				{
					j = "1";
					for(count4 = (j == "" ? 0 : double.Parse(j, Dbasic.b4p.cul)); count4 <= (3); )
					{
						((StreamWriter) htStreams["_main_c1"]).WriteLine((safetmp2 = var__main_weapons[(int)(i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul)),(int)(j == "" ? 0 : double.Parse(j, Dbasic.b4p.cul))]) == null ? "" : safetmp2);
						j = ((count4 = count4 + 1)).ToString(Dbasic.b4p.cul);
					}
					i = ((count3 = count3 + 1)).ToString(Dbasic.b4p.cul);
				}
				((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_textboxoc.Text);
				((StreamWriter) htStreams["_main_c1"]).WriteLine("-");
				((StreamWriter) htStreams["_main_c1"]).WriteLine("-");
				((StreamWriter) htStreams["_main_c1"]).WriteLine("-");
				((StreamWriter) htStreams["_main_c1"]).WriteLine("-");
				// The main file ends with the oc text and four "-" lines. Closing it and freeing
				// the key lets the description file open under the same key.
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); GC.Collect();}
				// Same slot chain as before, now building the description file name; with the
				// third item checked it gives "characters\char3 Desc.gcc".
				if(__main_menuc1.Checked)
				{
					number = "characters" + "\\" + "char1" + " " + "Desc.gcc";
				}
				if(__main_menuc2.Checked)
				{
					number = "characters" + "\\" + "char2" + " " + "Desc.gcc";
				}
				if(__main_menuc3.Checked)
				{
					number = "characters" + "\\" + "char3" + " " + "Desc.gcc";
				}
				if(__main_menuc4.Checked)
				{
					number = "characters" + "\\" + "char4" + " " + "Desc.gcc";
				}
				if(__main_menuc5.Checked)
				{
					number = "characters" + "\\" + "char5" + " " + "Desc.gcc";
				}
				if(__main_menuc6.Checked)
				{
					number = "characters" + "\\" + "char6" + " " + "Desc.gcc";
				}
				if(__main_menuc7.Checked)
				{
					number = "characters" + "\\" + "char7" + " " + "Desc.gcc";
				}
				if(__main_menuc8.Checked)
				{
					number = "characters" + "\\" + "char8" + " " + "Desc.gcc";
				}
				// The whole description box is written with a single Write and no line end, so
				// loading gives back the same text; any line breaks inside the text stay in the file.
				htStreams.Add("_main_c1", new CStreamWriter("" + Path.Combine(b4pdir,number), false, Encoding.UTF8));
				((StreamWriter) htStreams["_main_c1"]).Write("" + __main_textboxdesc.Text);
				// The description stream has to be closed and removed before the equipment file
				// can take the key again.
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); GC.Collect();}
				// The equipment text goes to "charN Equip.gcc" as one Write with no line end
				// added, the same as the description.
				if(__main_menuc1.Checked)
				{
					number = "characters" + "\\" + "char1" + " " + "Equip.gcc";
				}
				if(__main_menuc2.Checked)
				{
					number = "characters" + "\\" + "char2" + " " + "Equip.gcc";
				}
				if(__main_menuc3.Checked)
				{
					number = "characters" + "\\" + "char3" + " " + "Equip.gcc";
				}
				if(__main_menuc4.Checked)
				{
					number = "characters" + "\\" + "char4" + " " + "Equip.gcc";
				}
				if(__main_menuc5.Checked)
				{
					number = "characters" + "\\" + "char5" + " " + "Equip.gcc";
				}
				if(__main_menuc6.Checked)
				{
					number = "characters" + "\\" + "char6" + " " + "Equip.gcc";
				}
				if(__main_menuc7.Checked)
				{
					number = "characters" + "\\" + "char7" + " " + "Equip.gcc";
				}
				if(__main_menuc8.Checked)
				{
					number = "characters" + "\\" + "char8" + " " + "Equip.gcc";
				}
				htStreams.Add("_main_c1", new CStreamWriter("" + Path.Combine(b4pdir,number), false, Encoding.UTF8));
				((StreamWriter) htStreams["_main_c1"]).Write("" + __main_textboxequip.Text);
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); GC.Collect();}
				// The items text goes to "charN Items.gcc", also as one unchanged Write.
				if(__main_menuc1.Checked)
				{
					number = "characters" + "\\" + "char1" + " " + "Items.gcc";
				}
				if(__main_menuc2.Checked)
				{
					number = "characters" + "\\" + "char2" + " " + "Items.gcc";
				}
				if(__main_menuc3.Checked)
				{
					number = "characters" + "\\" + "char3" + " " + "Items.gcc";
				}
				if(__main_menuc4.Checked)
				{
					number = "characters" + "\\" + "char4" + " " + "Items.gcc";
				}
				if(__main_menuc5.Checked)
				{
					number = "characters" + "\\" + "char5" + " " + "Items.gcc";
				}
				if(__main_menuc6.Checked)
				{
					number = "characters" + "\\" + "char6" + " " + "Items.gcc";
				}
				if(__main_menuc7.Checked)
				{
					number = "characters" + "\\" + "char7" + " " + "Items.gcc";
				}
				if(__main_menuc8.Checked)
				{
					number = "characters" + "\\" + "char8" + " " + "Items.gcc";
				}
				htStreams.Add("_main_c1", new CStreamWriter("" + Path.Combine(b4pdir,number), false, Encoding.UTF8));
				((StreamWriter) htStreams["_main_c1"]).Write("" + __main_textboxitems.Text);
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); GC.Collect();}
				// Skills go to "charN Skills.gcc", one list entry per line.
				if(__main_menuc1.Checked)
				{
					number = "characters" + "\\" + "char1" + " " + "Skills.gcc";
				}
				if(__main_menuc2.Checked)
				{
					number = "characters" + "\\" + "char2" + " " + "Skills.gcc";
				}
				if(__main_menuc3.Checked)
				{
					number = "characters" + "\\" + "char3" + " " + "Skills.gcc";
				}
				if(__main_menuc4.Checked)
				{
					number = "characters" + "\\" + "char4" + " " + "Skills.gcc";
				}
				if(__main_menuc5.Checked)
				{
					number = "characters" + "\\" + "char5" + " " + "Skills.gcc";
				}
				if(__main_menuc6.Checked)
				{
					number = "characters" + "\\" + "char6" + " " + "Skills.gcc";
				}
				if(__main_menuc7.Checked)
				{
					number = "characters" + "\\" + "char7" + " " + "Skills.gcc";
				}
				if(__main_menuc8.Checked)
				{
					number = "characters" + "\\" + "char8" + " " + "Skills.gcc";
				}
				htStreams.Add("_main_c1", new CStreamWriter("" + Path.Combine(b4pdir,number), false, Encoding.UTF8));
				i = "0";
				// Runs from index 0 to Count - 1. With an empty list the first check 0 <= -1 fails
				// at once, so the file is created but nothing is written to it.
				for(count5 = (i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul)); count5 <= (__main_listskillsh.Items.Count - 1); )
				{
					((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_listskillsh.Items[(int)(i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul))]);
					i = ((count5 = count5 + 1)).ToString(Dbasic.b4p.cul);
				}
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); GC.Collect();}
				// Unlike the other names, the spells path is a single literal with a lowercase
				// "spells"; the second slot gives "characters\char2 spells.gcc".
				if(__main_menuc1.Checked)
				{
					number = "characters" + "\\" + "char1 spells.gcc";
				}
				if(__main_menuc2.Checked)
				{
					number = "characters" + "\\" + "char2 spells.gcc";
				}
				if(__main_menuc3.Checked)
				{
					number = "characters" + "\\" + "char3 spells.gcc";
				}
				if(__main_menuc4.Checked)
				{
					number = "characters" + "\\" + "char4 spells.gcc";
				}
				if(__main_menuc5.Checked)
				{
					number = "characters" + "\\" + "char5 spells.gcc";
				}
				if(__main_menuc6.Checked)
				{
					number = "characters" + "\\" + "char6 spells.gcc";
				}
				if(__main_menuc7.Checked)
				{
					number = "characters" + "\\" + "char7 spells.gcc";
				}
				if(__main_menuc8.Checked)
				{
					number = "characters" + "\\" + "char8 spells.gcc";
				}
				htStreams.Add("_main_c1", new CStreamWriter("" + Path.Combine(b4pdir,number), false, Encoding.UTF8));
				i = "0";
				// Spell entries are written one per line from index 0 to Count - 1, the same as
				// the skills; an empty list again leaves the file with nothing written.
				for(count6 = (i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul)); count6 <= (__main_listboxspellsh.Items.Count - 1); )
				{
					((StreamWriter) htStreams["_main_c1"]).WriteLine("" + __main_listboxspellsh.Items[(int)(i == "" ? 0 : double.Parse(i, Dbasic.b4p.cul))]);
					i = ((count6 = count6 + 1)).ToString(Dbasic.b4p.cul);
				}
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1"); GC.Collect();}
				// Restores the default cursor and re-enables both menus.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				__main_menuscreens.Enabled = true;
				__main_menufiles.Enabled = true;
				// Reaching this point means every stream was closed in turn, so no key is left in
				// htStreams.
				ret_ = "";
			}
			catch(Exception exc)
			{
				// Whichever key is still registered when the error happens is closed and removed,
				// so the next save can add it again. Files that were already closed before the
				// error keep their new contents.
				if (htStreams.Contains("_main_q1")) {((IStream) htStreams["_main_q1"]).Close(); htStreams.Remove("_main_q1");}
				if (htStreams.Contains("_main_c1")) {((IStream) htStreams["_main_c1"]).Close(); htStreams.Remove("_main_c1");}
				// Both menus are enabled again so the user can try the save once more.
				__main_menuscreens.Enabled = true;
				__main_menufiles.Enabled = true;
				// The error goes to ShowError together with the handler's name, and the method
				// then returns normally instead of passing the exception on.
				ShowError(exc, "_main_buttonsave_click"); ret_ = "";
			}
			return ret_;
		}
	}
}
