/*
 * Loads one of eight saved characters, picked by whichever slot menu item is checked, into the
 * form's controls, and then recalculates the derived values. The main file is read line by line in
 * a fixed order: name, seven ability scores, class, XP, race, AC, armour, HP, a weapon grid,
 * background fields, and then some optional trailing lines. After that, companion files for
 * description, equipment, items, skills and spells are read into their own controls. Every reader
 * is stored under the same key in htStreams, so each one must be closed and removed before the
 * next is added. If the main file is absent, a blank character is set up instead.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Dbasic

{
	public partial class b4p
	{
		/// <summary>
		/// Returns an empty string on both the success path and the error path. Callers get no sign
		/// of whether loading worked; errors are only shown through ShowError.
		/// </summary>
		string __main_buttonload_click()
		{
			string fileName = "";
			string line = "";
			string xpText = "";
			string raceText = "";
			string acText = "";
			double rowIndex;
			double colIndex;
			try
			{
				// Screens and Files menus are disabled so the user cannot switch screens or start
				// another file action mid-load. Both exit paths turn them back on.
				Cursor.Current = Cursors.WaitCursor;
				__main_menuscreens.Enabled = false;
				__main_menufiles.Enabled = false;
				// If no slot is checked, fileName stays empty and Path.Combine yields b4pdir
				// itself. File.Exists returns false for a directory, so the blank-character branch
				// runs. If several slots are checked, the later test wins.
				if (__main_menuc1.Checked)
				{
					fileName = "characters\\char1.gcc";
				}

				if (__main_menuc2.Checked)
				{
					fileName = "characters\\char2.gcc";
				}

				if (__main_menuc3.Checked)
				{
					fileName = "characters\\char3.gcc";
				}

				if (__main_menuc4.Checked)
				{
					fileName = "characters\\char4.gcc";
				}

				if (__main_menuc5.Checked)
				{
					fileName = "characters\\char5.gcc";
				}

				if (__main_menuc6.Checked)
				{
					fileName = "characters\\char6.gcc";
				}

				if (__main_menuc7.Checked)
				{
					fileName = "characters\\char7.gcc";
				}

				if (__main_menuc8.Checked)
				{
					fileName = "characters\\char8.gcc";
				}

				// Tints the basics form with a fixed colour per slot. The same slot checks are
				// repeated here and again before each companion file.
				if (__main_menuc1.Checked)
				{
					__main_formbasics.BackColor = Color.FromArgb(-3750970);
				}

				if (__main_menuc2.Checked)
				{
					__main_formbasics.BackColor = Color.Cyan;
				}

				if (__main_menuc3.Checked)
				{
					__main_formbasics.BackColor = Color.Yellow;
				}

				if (__main_menuc4.Checked)
				{
					__main_formbasics.BackColor = Color.FromArgb(-526370);
				}

				if (__main_menuc5.Checked)
				{
					__main_formbasics.BackColor = Color.Red;
				}

				if (__main_menuc6.Checked)
				{
					__main_formbasics.BackColor = Color.FromArgb(-16743936);
				}

				if (__main_menuc7.Checked)
				{
					__main_formbasics.BackColor = Color.Blue;
				}

				if (__main_menuc8.Checked)
				{
					__main_formbasics.BackColor = Color.FromArgb(-23040);
				}

				// Only the main file is checked for existence before opening. Of the companion
				// files, only spells gets the same check.
				if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, fileName)))
				{
					// A null from ReadLine at end of file becomes the text "@eof@". Text fields on
					// a short file therefore show that text instead of failing.
					htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), Encoding.UTF8));

					__main_textname.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					__main_status("Loading " + __main_textname.Text + "...");
					// Ability scores are held as raw text until the stream is closed, then turned
					// into combo indices further down.
					var__main_strength = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					var__main_intelligence = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					var__main_wisdom = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					var__main_constitution = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					var__main_dexterity = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					var__main_charisma = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					var__main_magic = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					line = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					// An empty line selects index 0. Non-numeric text, including the "@eof@"
					// sentinel, throws, and the catch block handles it.
					__main_comboclass.SelectedIndex = (int)(line == "" ? 0d : System.Convert.ToDouble(line, cul));
					xpText = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					raceText = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					acText = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					__main_comboboxac.SelectedIndex = (int)(acText == "" ? 0d : System.Convert.ToDouble(acText, cul));
					__main_textboxarmour.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					// Unlike the lines around it, this read has no sentinel fallback and goes
					// straight to double.Parse. The cast truncates, so "12.7" gives 12.
					__main_numhp.Value = (int)double.Parse(((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine(), cul);
					// Reads 18 lines in row-major order into weapons[1..6, 1..3]: row 1 columns
					// 1–3, then row 2, and so on. Index 0 of either dimension is not written here.
					rowIndex = 1d;
					while (rowIndex <= 6d)
					{
						colIndex = 1d;
						while (colIndex <= 3d)
						{
							var__main_weapons[(int)rowIndex, (int)colIndex] = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
							colIndex += 1d;
						}

						rowIndex += 1d;
					}

					__main_textboxparental.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					__main_textboxage.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					__main_textboxcreated.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					// A created value with no "/" is treated as a tick count and reformatted with
					// dateFormat. Text that already contains a slash is kept as it is.
					if ((__main_textboxcreated.Text.IndexOf("/", 0).ToString(cul) == (-1d).ToString(cul)))
					{
						__main_textboxcreated.Text = new System.DateTime((long)double.Parse(__main_textboxcreated.Text, cul)).ToString(dateFormat, cul);
					}

					__main_textboxlangs.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					line = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					// IsNumber reports its result as the string "true". For any other result the
					// spell-point control keeps its previous value, and the line is consumed.
					if ((this.Other.IsNumber(line) == "true"))
					{
						__main_numspellpoints.Value = (int)(line == "" ? 0d : System.Convert.ToDouble(line, cul));
					}

					line = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					// The marker line "wpns-7-9" means nine more weapon lines follow for rows 7–9.
					// Without the marker, the line just read is dropped and the next line is taken
					// as the final text field.
					if ((LCompareEqual(line, "wpns-7-9")))
					{
						rowIndex = 7d;
						while (rowIndex <= 9d)
						{
							colIndex = 1d;
							while (colIndex <= 3d)
							{
								var__main_weapons[(int)rowIndex, (int)colIndex] = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
								colIndex += 1d;
							}

							rowIndex += 1d;
						}
					}

					line = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
					// A lone "-" in the file stands for an empty value.
					if ((LCompareEqual(line, "-")))
					{
						line = "";
					}

					__main_textboxoc.Text = line;
					// The next file reuses the "_main_c1" key, so the reader is closed and the key
					// freed here first.
					if (htStreams.Contains("_main_c1"))
					{
						((IStream) (htStreams["_main_c1"])).Close();
						htStreams.Remove("_main_c1");
						System.GC.Collect();
					}

					// Each ability combo starts at score 3, so the index is the score minus 3. A
					// score of 3 gives index 0; a score of 18 gives index 15. An empty line gives
					// 0 − 3 = −3.
					__main_combostr.SelectedIndex = (int)((var__main_strength == "" ? 0d : System.Convert.ToDouble(var__main_strength, cul)) - 3d);
					__main_comboint.SelectedIndex = (int)((var__main_intelligence == "" ? 0d : System.Convert.ToDouble(var__main_intelligence, cul)) - 3d);
					__main_combowis.SelectedIndex = (int)((var__main_wisdom == "" ? 0d : System.Convert.ToDouble(var__main_wisdom, cul)) - 3d);
					__main_combocon.SelectedIndex = (int)((var__main_constitution == "" ? 0d : System.Convert.ToDouble(var__main_constitution, cul)) - 3d);
					__main_combodex.SelectedIndex = (int)((var__main_dexterity == "" ? 0d : System.Convert.ToDouble(var__main_dexterity, cul)) - 3d);
					__main_combocha.SelectedIndex = (int)((var__main_charisma == "" ? 0d : System.Convert.ToDouble(var__main_charisma, cul)) - 3d);
					__main_combomag.SelectedIndex = (int)((var__main_magic == "" ? 0d : System.Convert.ToDouble(var__main_magic, cul)) - 3d);
					__main_textxp.Text = xpText;
					__main_textboxrace.Text = raceText;
					// Runs after abilities, class, XP and race are in place, since the derived
					// values come from those controls.
					__main_calculatechar();
					if (__main_menuc1.Checked)
					{
						fileName = "characters\\char1 desc.gcc";
					}

					if (__main_menuc2.Checked)
					{
						fileName = "characters\\char2 desc.gcc";
					}

					if (__main_menuc3.Checked)
					{
						fileName = "characters\\char3 desc.gcc";
					}

					if (__main_menuc4.Checked)
					{
						fileName = "characters\\char4 desc.gcc";
					}

					if (__main_menuc5.Checked)
					{
						fileName = "characters\\char5 desc.gcc";
					}

					if (__main_menuc6.Checked)
					{
						fileName = "characters\\char6 desc.gcc";
					}

					if (__main_menuc7.Checked)
					{
						fileName = "characters\\char7 desc.gcc";
					}

					if (__main_menuc8.Checked)
					{
						fileName = "characters\\char8 desc.gcc";
					}

					htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), Encoding.UTF8));
					// ReadToEnd puts the whole description file, line breaks included, into the
					// text box.
					__main_textboxdesc.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadToEnd();
					if (htStreams.Contains("_main_c1"))
					{
						((IStream) (htStreams["_main_c1"])).Close();
						htStreams.Remove("_main_c1");
						System.GC.Collect();
					}

					if (__main_menuc1.Checked)
					{
						fileName = "characters\\char1 equip.gcc";
					}

					if (__main_menuc2.Checked)
					{
						fileName = "characters\\char2 equip.gcc";
					}

					if (__main_menuc3.Checked)
					{
						fileName = "characters\\char3 equip.gcc";
					}

					if (__main_menuc4.Checked)
					{
						fileName = "characters\\char4 equip.gcc";
					}

					if (__main_menuc5.Checked)
					{
						fileName = "characters\\char5 equip.gcc";
					}

					if (__main_menuc6.Checked)
					{
						fileName = "characters\\char6 equip.gcc";
					}

					if (__main_menuc7.Checked)
					{
						fileName = "characters\\char7 equip.gcc";
					}

					if (__main_menuc8.Checked)
					{
						fileName = "characters\\char8 equip.gcc";
					}

					htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), Encoding.UTF8));
					__main_textboxequip.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadToEnd();
					if (htStreams.Contains("_main_c1"))
					{
						((IStream) (htStreams["_main_c1"])).Close();
						htStreams.Remove("_main_c1");
						System.GC.Collect();
					}

					if (__main_menuc1.Checked)
					{
						fileName = "characters\\char1 items.gcc";
					}

					if (__main_menuc2.Checked)
					{
						fileName = "characters\\char2 items.gcc";
					}

					if (__main_menuc3.Checked)
					{
						fileName = "characters\\char3 items.gcc";
					}

					if (__main_menuc4.Checked)
					{
						fileName = "characters\\char4 items.gcc";
					}

					if (__main_menuc5.Checked)
					{
						fileName = "characters\\char5 items.gcc";
					}

					if (__main_menuc6.Checked)
					{
						fileName = "characters\\char6 items.gcc";
					}

					if (__main_menuc7.Checked)
					{
						fileName = "characters\\char7 items.gcc";
					}

					if (__main_menuc8.Checked)
					{
						fileName = "characters\\char8 items.gcc";
					}

					htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), Encoding.UTF8));
					__main_textboxitems.Text = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadToEnd();
					if (htStreams.Contains("_main_c1"))
					{
						((IStream) (htStreams["_main_c1"])).Close();
						htStreams.Remove("_main_c1");
						System.GC.Collect();
					}

					// line still holds the last main-file value, which could be "@eof@" on a short
					// file. Resetting it lets the skills loop begin.
					line = "";
					if (__main_menuc1.Checked)
					{
						fileName = "characters\\char1 skills.gcc";
					}

					if (__main_menuc2.Checked)
					{
						fileName = "characters\\char2 skills.gcc";
					}

					if (__main_menuc3.Checked)
					{
						fileName = "characters\\char3 skills.gcc";
					}

					if (__main_menuc4.Checked)
					{
						fileName = "characters\\char4 skills.gcc";
					}

					if (__main_menuc5.Checked)
					{
						fileName = "characters\\char5 skills.gcc";
					}

					if (__main_menuc6.Checked)
					{
						fileName = "characters\\char6 skills.gcc";
					}

					if (__main_menuc7.Checked)
					{
						fileName = "characters\\char7 skills.gcc";
					}

					if (__main_menuc8.Checked)
					{
						fileName = "characters\\char8 skills.gcc";
					}

					htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), Encoding.UTF8));
					// The list is cleared before filling, so skills from the previously loaded
					// character do not remain.
					__main_listskillsh.Items.Clear();
					// Reads one skill per line until ReadLine returns null, which maps to the
					// sentinel. A line in the file equal to "@eof@" by LCompareEqual also ends the
					// list early.
					while ((!LCompareEqual(line, "@eof@")))
					{
						line = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
						if ((LCompareEqual(line, "@eof@")))
						{
							break;
						}

						__main_listskillsh.Items.Add(line);
					}

					if (htStreams.Contains("_main_c1"))
					{
						((IStream) (htStreams["_main_c1"])).Close();
						htStreams.Remove("_main_c1");
						System.GC.Collect();
					}

					// Same reset as before the skills loop, so the spells loop is entered.
					line = "";
					if (__main_menuc1.Checked)
					{
						fileName = "characters\\char1 spells.gcc";
					}

					if (__main_menuc2.Checked)
					{
						fileName = "characters\\char2 spells.gcc";
					}

					if (__main_menuc3.Checked)
					{
						fileName = "characters\\char3 spells.gcc";
					}

					if (__main_menuc4.Checked)
					{
						fileName = "characters\\char4 spells.gcc";
					}

					if (__main_menuc5.Checked)
					{
						fileName = "characters\\char5 spells.gcc";
					}

					if (__main_menuc6.Checked)
					{
						fileName = "characters\\char6 spells.gcc";
					}

					if (__main_menuc7.Checked)
					{
						fileName = "characters\\char7 spells.gcc";
					}

					if (__main_menuc8.Checked)
					{
						fileName = "characters\\char8 spells.gcc";
					}

					// The spells file is optional. When it is absent, the spell list is neither
					// cleared nor reloaded and keeps its earlier entries.
					if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, fileName)))
					{
						htStreams.Add("_main_c1", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), Encoding.UTF8));
						__main_listboxspellsh.Items.Clear();
						while ((!LCompareEqual(line, "@eof@")))
						{
							line = ((System.IO.StreamReader) (htStreams["_main_c1"])).ReadLine() ?? "@eof@";
							if ((LCompareEqual(line, "@eof@")))
							{
								break;
							}

							__main_listboxspellsh.Items.Add(line);
						}

						if (htStreams.Contains("_main_c1"))
						{
							((IStream) (htStreams["_main_c1"])).Close();
							htStreams.Remove("_main_c1");
							System.GC.Collect();
						}
					}
				}

				else
				{
					// Missing main file: the name is set first, then the reset handler fills in
					// the default values.
					__main_textname.Text = "Blank character";
					__main_menureset_click();
				}

				// Runs on both branches. After a successful load this is the second recalculation,
				// now with the companion files applied.
				__main_calculatechar();
				// The status text "hide" is passed to __main_status to clear the "Loading …"
				// message shown earlier.
				__main_status("hide");
				Cursor.Current = Cursors.Default;
				__main_menuscreens.Enabled = true;
				__main_menufiles.Enabled = true;
				
				return "";
			}

			catch (Exception ex)
			{
				// Any read or parse failure above ends up here. The open file is closed and the
				// menus are re-enabled before the error is reported; an empty string is returned,
				// as the success path does.
				if (htStreams.Contains("_main_c1"))
				{
					((IStream) (htStreams["_main_c1"])).Close();
					// Removing the key after a failure lets the next load Add "_main_c1" again.
					// Controls already filled before the error keep their new values.
					htStreams.Remove("_main_c1");
				}

				__main_menuscreens.Enabled = true;
				__main_menufiles.Enabled = true;
				ShowError(ex, "_main_buttonload_click");
				return "";
			}
		}
	}
}
