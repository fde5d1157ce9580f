/*
 * Exports the current character to an HTML file by filling a text template one line at a time. It
 * first refreshes the weapon grid, the calculated stats and the saved state. It then opens the
 * selected template for reading and "<name>.htm" in the characters folder for writing, and keeps
 * both in htStreams under fixed keys. Before reading the template it builds three pieces that stay
 * the same for every line: a comma list of spells, an HTML spells table grouped by school and
 * level, and an HTML weapons table laid out three weapons per block. Each template line then
 * passes through a long run of placeholder replacements before it is written out, and the menus
 * are re-enabled on both the success and the failure path.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Dbasic {
public partial class b4p {
	/// <summary>
	/// Returns an empty string on both the success path and the catch path, so the outcome of the
	/// export is the file on disk and the message shown at the end.
	/// </summary>
	private string __main_exportchar()
	{
		// Output file name is the character name from the text box with ".htm" added, so a name of
		// "Aria" becomes "Aria.htm" in the characters folder.
		string tname = "";
		// c is a scratch buffer reused for the weapons table and then for each bonus string, so
		// its contents only mean something right after the block that builds them.
		string c = "";
		string p = "";
		// The loop indexes i and k are kept as strings and parsed back to numbers wherever they
		// are used. The matching loopN double is the real counter, and i or k is rewritten from it
		// at the end of each pass, so the two must stay in step.
		string i = "";
		string k = "";
		string m = "";
		string n = "";
		string o = "";
		string q = "";
		// wpns and spells are built once before the template loop and inserted unchanged for the
		// |WEAPONS| and |SPELLS| placeholders on every line.
		string wpns = "";
		string spells = "";
		// Count of grid weapons whose name is not "None", kept as a string; it decides how many
		// three-weapon blocks the weapons table gets.
		string wcount = "";
		double loop1, loop2, loop3, loop4, loop5, loop6, loop7, loop8;
		bool loopexit1 = false;
		string var1;
		double loop9, loop10, loop11, loop12, loop13, loop14, loop15, loop16, loop17, loop18, loop19, loop20, loop21, loop22, loop23, loop24, loop25, loop26, loop27, loop28, loop29, loop30, loop31, loop32, loop33, loop34, loop35, loop36, loop37, loop38, loop39, loop40, loop41, loop42, loop43, loop44, loop45, loop46, loop47, loop48, loop49, loop50, loop51, loop52, loop53, loop54, loop55, loop56, loop99, loop100;

		try {
			// The wait cursor and the disabled menus last until one of the two exit paths restores
			// the menus.
			Cursor.Current = Cursors.WaitCursor;
			__main_menuscreens.Enabled = false;
			__main_menufiles.Enabled = false;
			tname = __main_textname.Text + ".htm";
			// These three calls run before any stream is opened, so the weapon grid, stats and
			// saved state that the rest of the method reads are up to date. An exception in any of
			// them reaches the catch block with no stream in htStreams yet.
			__main_displayweapongrid();
			__main_calculatechar();
			__main_buttonsave_click();
			// The listbox index is shifted by one, so listbox entry 0 reads row 1 of
			// var__main_tnames, and column 1 of that row gives the template file name. The
			// template is read as ASCII.
			htStreams.Add("_main_c2", new CStreamReader(Path.Combine(b4pdir, "templates\\" + var__main_tnames[__main_listboxtemplates.SelectedIndex + 1, 1]), System.Text.Encoding.ASCII));
			// The output is opened as UTF-8 with append set to false, so an earlier export with
			// the same character name is overwritten.
			htStreams.Add("_main_c1", new CStreamWriter(Path.Combine(b4pdir, "characters\\" + tname), false, System.Text.UTF8Encoding.UTF8));
			// Both spell outputs are reset here, so a character with an empty spell list inserts
			// empty text for |SPELLS| and |SPELLSTABLE|.
			spells = "";
			var__main_tempspellstable = "";
			//build spells table
			if (__main_listboxspellsh.Items.Count > 0) {
				// Joins every spell list entry with ", " after each one, the last included, so
				// entries "A" and "B" give "A, B, ".
				p = "";
				i = "0";
				loop1 = __main_listboxspellsh.Items.Count - 1;
				loop2 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop2 <= loop1) {
					// Items are fetched by the parsed index, so the list must not change while
					// this loop runs.
					p = p + __main_listboxspellsh.Items[(int)(i == "" ? 0 : double.Parse(i, cul))].ToString() + ", ";
					i = (loop2 = loop2 + 1).ToString(cul);
				}
				spells = p;
				//initialise
				i = "0";
				// Clears all six rows and ten columns of the spells table, row 0 and column 0
				// included, so nothing from an earlier export carries into this one.
				loop3 = 5;
				loop4 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop4 <= loop3) {
					k = "0";
					loop5 = 9;
					loop6 = (k == "" ? 0 : double.Parse(k, cul));
					while (loop6 <= loop5) {
						var__main_spellstable[(int)(i == "" ? 0 : double.Parse(i, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))] = "";
						k = (loop6 = loop6 + 1).ToString(cul);
					}
					i = (loop4 = loop4 + 1).ToString(cul);
				}
				//fill
				i = "0";
				// Walks the same spell list a second time, now sorting each entry into the table
				// by school and level.
				loop7 = __main_listboxspellsh.Items.Count - 1;
				loop8 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop8 <= loop7) {
					// Each entry is split from its end. m is the last five characters, n is
					// everything before the last six, q is the second and third characters of m,
					// and o is its fourth. For "Fireball (So3)", m is "(So3)", n is "Fireball", q
					// is "So" and o is "3".
					p = __main_listboxspellsh.Items[(int)(i == "" ? 0 : double.Parse(i, cul))].ToString();
					m = this.Other.SubString(p, (int)(p.Length - 5), 5);
					n = this.Other.SubString(p, 0, (int)(p.Length - 6));
					o = this.Other.SubString(m, (int)(m.Length - 2), 1);
					q = this.Other.SubString(m, (int)(m.Length - 4), 2);
					loopexit1 = false;
					// The school match sits inside while(true) so that each branch can break out.
					// The loop runs at most twice, and the second pass happens only for an empty
					// code.
					var1 = q;
					while (true) {
						// Each recognised school writes into its own row (So 1, Pr 2, Dr 3, El 4,
						// Il 5), and column 0 of that row stores the school code.
						if (var1 == "So") {
							// Appends the spell name plus ", " to the cell for its level digit, so
							// spells of the same school and level collect in one cell. A level
							// character that is not a number makes double.Parse throw, and the
							// export ends through the catch block.
							var__main_spellstable[1, (int)(o == "" ? 0 : double.Parse(o, cul))] = var__main_spellstable[1, (int)(o == "" ? 0 : double.Parse(o, cul))] + n + ", ";
							var__main_spellstable[1, 0] = q;
							loopexit1 = true;
							break;
						} else if (var1 == "Pr") {
							var__main_spellstable[2, (int)(o == "" ? 0 : double.Parse(o, cul))] = var__main_spellstable[2, (int)(o == "" ? 0 : double.Parse(o, cul))] + n + ", ";
							var__main_spellstable[2, 0] = q;
							loopexit1 = true;
							break;
						} else if (var1 == "Dr") {
							var__main_spellstable[3, (int)(o == "" ? 0 : double.Parse(o, cul))] = var__main_spellstable[3, (int)(o == "" ? 0 : double.Parse(o, cul))] + n + ", ";
							var__main_spellstable[3, 0] = q;
							loopexit1 = true;
							break;
						} else if (var1 == "El") {
							var__main_spellstable[4, (int)(o == "" ? 0 : double.Parse(o, cul))] = var__main_spellstable[4, (int)(o == "" ? 0 : double.Parse(o, cul))] + n + ", ";
							var__main_spellstable[4, 0] = q;
							loopexit1 = true;
							break;
						} else if (var1 == "Il") {
							var__main_spellstable[5, (int)(o == "" ? 0 : double.Parse(o, cul))] = var__main_spellstable[5, (int)(o == "" ? 0 : double.Parse(o, cul))] + n + ", ";
							var__main_spellstable[5, 0] = q;
							loopexit1 = true;
							break;
						} else if (var1 == "") {
							// An empty school code becomes "0" and the loop runs again. "0"
							// matches no school, so it falls through to the message below like any
							// other unknown code.
							var1 = "0";
							continue;
						}
						// An unrecognised school shows this message and leaves that spell out of
						// the table, but the export carries on with the next entry.
						MessageBox.Show("Oops", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						loopexit1 = true;
						break;
						}
					i = (loop8 = loop8 + 1).ToString(cul);
				}
				// Builds one table row for each non-empty cell in rows 1 to 5 and levels 1 to 9.
				// The label is the school code stored in column 0 followed by the level. The last
				// two characters, the trailing ", ", are cut from the list, so a row 1 cell
				// "Fireball, Light, " at level 3 becomes "<tr><td>So3:</td><td> Fireball,
				// Light</td></tr>".
				var__main_tempspellstable = "<table>";
				i = "1";
				loop9 = 5;
				loop10 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop10 <= loop9) {
					k = "1";
					loop11 = 9;
					loop12 = (k == "" ? 0 : double.Parse(k, cul));
					while (loop12 <= loop11) {
						// Column 0 is never output as a level because it holds the school code. A
						// null cell is treated as empty and skipped, as is a cell left "" by the
						// clearing step.
						if (!LCompareEqual(var__main_spellstable[(int)(i == "" ? 0 : double.Parse(i, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))] ?? "", "")) {
							var__main_tempspellstable = var__main_tempspellstable + "<tr><td>" + var__main_spellstable[(int)(i == "" ? 0 : double.Parse(i, cul)), 0] + k + ":</td><td> " + Other.SubString(var__main_spellstable[(int)(i == "" ? 0 : double.Parse(i, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))]??"", 0, (int)((var__main_spellstable[(int)(i == "" ? 0 : double.Parse(i, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))]??"").Length - 2)) + "</td></tr>";
						}
						k = (loop12 = loop12 + 1).ToString(cul);
					}
					i = (loop10 = loop10 + 1).ToString(cul);
				}
				var__main_tempspellstable += "</table>";
			}
			wpns = "";
			//zero out temp weapons
			i = "1";
			// Resets rows 1 to 8, columns 1 to 6, by copying row 0 of the same column, with a null
			// becoming an empty string. Row 0 itself and column 7 are not changed here.
			loop13 = 8;
			loop14 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop14 <= loop13) {
				k = "1";
				loop15 = 6;
				loop16 = (k == "" ? 0 : double.Parse(k, cul));
				while (loop16 <= loop15) {
					var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))] = var__main_tempwpns[0, (int)(k == "" ? 0 : double.Parse(k, cul))] ?? "";
					k = (loop16 = loop16 + 1).ToString(cul);
				}
				i = (loop14 = loop14 + 1).ToString(cul);
			}
			//move populated rows to temp array
			wcount = "0";
			// Packs the grid rows whose name is not "None" into consecutive temp rows starting at
			// 1. If grid rows 2 and 5 are the only filled ones, they become temp rows 1 and 2 and
			// wcount ends at 2.
			i = "1";
			loop17 = 8;
			loop18 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop18 <= loop17) {
				// A null name compares as an empty string, which is not "None", so that row is
				// kept.
				if (!LCompareEqual(var__main_weapongrid[(int)(i == "" ? 0 : double.Parse(i, cul)), 1] ?? "", "None")) {
					wcount = (double.Parse(wcount == ""?"0":wcount, cul) + 1).ToString(cul);
					k = "1";
					loop19 = 6;
					loop20 = (k == "" ? 0 : double.Parse(k, cul));
					while (loop20 <= loop19) {
						var__main_tempwpns[(int)(wcount == "" ? 0 : double.Parse(wcount, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))] = var__main_weapongrid[(int)(i == "" ? 0 : double.Parse(i, cul)), (int)(k == "" ? 0 : double.Parse(k, cul))] ?? "";
						k = (loop20 = loop20 + 1).ToString(cul);
					}
					// Column 7 takes the extra text from var__main_weapons for the same source
					// row, so it moves with its weapon when rows are packed.
					var__main_tempwpns[(int)(wcount == "" ? 0 : double.Parse(wcount, cul)), 7] = var__main_weapons[(int)(i == "" ? 0 : double.Parse(i, cul)), 3] ?? "";
				}
				i = (loop18 = loop18 + 1).ToString(cul);
			}
			//build weapon table
			c = "<table border=" + '"'.ToString(cul) + "0" + '"'.ToString(cul) + " width=" + '"'.ToString(cul) + "100%" + '"'.ToString(cul) + ">";
			// Each block has six rows: Weapon, Attack, Damage, Critical, Parry and Extras. These
			// read temp columns 1, 2, 4, 5, 3 and 6, and Extras also appends column 7. Each row
			// alternates a 7%-width label cell with a red value cell.
			c += "<tr>";
			// The first block always shows temp rows 1 to 3, even when fewer weapons were packed;
			// a row that was not filled shows whatever the reset step left in it.
			i = "1";
			loop21 = 3;
			loop22 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop22 <= loop21) {
				c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Weapon</td>";
				c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 1] + "</font></td>";
				i = (loop22 = loop22 + 1).ToString(cul);
			}
			c += "</tr>";
			c += "<tr>";
			i = "1";
			loop23 = 3;
			loop24 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop24 <= loop23) {
				c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Attack</td>";
				c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 2] + "</font></td>";
				i = (loop24 = loop24 + 1).ToString(cul);
			}
			c += "</tr>";
			c += "<tr>";
			i = "1";
			loop25 = 3;
			loop26 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop26 <= loop25) {
				c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Damage</td>";
				c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 4] + "</font></td>";
				i = (loop26 = loop26 + 1).ToString(cul);
			}
			c += "</tr>";
			c += "<tr>";
			i = "1";
			loop27 = 3;
			loop28 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop28 <= loop27) {
				c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Critical</td>";
				c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 5] + "</font></td>";
				i = (loop28 = loop28 + 1).ToString(cul);
			}
			c += "</tr>";
			c += "<tr>";
			i = "1";
			loop29 = 3;
			loop30 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop30 <= loop29) {
				c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Parry</td>";
				c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 3] + "</font></td>";
				i = (loop30 = loop30 + 1).ToString(cul);
			}
			c += "</tr>";
			c += "<tr>";
			i = "1";
			loop31 = 3;
			loop32 = (i == "" ? 0 : double.Parse(i, cul));
			while (loop32 <= loop31) {
				c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Extras</td>";
				c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 6] + " " + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 7] + "</font></td>";
				i = (loop32 = loop32 + 1).ToString(cul);
			}
			c += "</tr>";
			//second row if needed
			if (double.Parse(wcount == ""?"0":wcount, cul) >= 4) {
				// A wcount of 4 or more adds a block for temp rows 4 to 6, preceded by a spacer
				// row that holds a single dot.
				c += "<tr><td>.</td></tr>";
				c += "<tr>";
				i = "4";
				loop33 = 6;
				loop34 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop34 <= loop33) {
					c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Weapon</td>";
					c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 1] + "</font></td>";
					i = (loop34 = loop34 + 1).ToString(cul);
				}
				c += "</tr>";
				c += "<tr>";
				i = "4";
				loop35 = 6;
				loop36 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop36 <= loop35) {
					c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Attack</td>";
					c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 2] + "</font></td>";
					i = (loop36 = loop36 + 1).ToString(cul);
				}
				c += "</tr>";
				c += "<tr>";
				i = "4";
				loop37 = 6;
				loop38 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop38 <= loop37) {
					c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Damage</td>";
					c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 4] + "</font></td>";
					i = (loop38 = loop38 + 1).ToString(cul);
				}
				c += "</tr>";
				c += "<tr>";
				i = "4";
				loop39 = 6;
				loop40 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop40 <= loop39) {
					c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Critical</td>";
					c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 5] + "</font></td>";
					i = (loop40 = loop40 + 1).ToString(cul);
				}
				c += "</tr>";
				c += "<tr>";
				i = "4";
				loop41 = 6;
				loop42 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop42 <= loop41) {
					c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Parry</td>";
					c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 3] + "</font></td>";
					i = (loop42 = loop42 + 1).ToString(cul);
				}
				c += "</tr>";
				c += "<tr>";
				i = "4";
				loop43 = 6;
				loop44 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop44 <= loop43) {
					c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Extras</td>";
					c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 6] + " " + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 7] + "</font></td>";
					i = (loop44 = loop44 + 1).ToString(cul);
				}
				c += "</tr>";
				//third row if needed
				if (double.Parse(wcount == ""?"0":wcount, cul) >= 7) {
					// A wcount of 7 or more adds a last block that covers only rows 7 and 8,
					// because the temp array is filled from eight grid rows.
					c += "<tr><td>.</td></tr>";
					c += "<tr>";
					i = "7";
					loop45 = 8;
					loop46 = (i == "" ? 0 : double.Parse(i, cul));
					while (loop46 <= loop45) {
						c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Weapon</td>";
						c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 1] + "</font></td>";
						i = (loop46 = loop46 + 1).ToString(cul);
					}
					c += "</tr>";
					c += "<tr>";
					i = "7";
					loop47 = 8;
					loop48 = (i == "" ? 0 : double.Parse(i, cul));
					while (loop48 <= loop47) {
						c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Attack</td>";
						c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 2] + "</font></td>";
						i = (loop48 = loop48 + 1).ToString(cul);
					}
					c += "</tr>";
					c += "<tr>";
					i = "7";
					loop49 = 8;
					loop50 = (i == "" ? 0 : double.Parse(i, cul));
					while (loop50 <= loop49) {
						c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Damage</td>";
						c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 4] + "</font></td>";
						i = (loop50 = loop50 + 1).ToString(cul);
					}
					c += "</tr>";
					c += "<tr>";
					i = "7";
					loop51 = 8;
					loop52 = (i == "" ? 0 : double.Parse(i, cul));
					while (loop52 <= loop51) {
						c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Critical</td>";
						c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 5] + "</font></td>";
						i = (loop52 = loop52 + 1).ToString(cul);
					}
					c += "</tr>";
					c += "<tr>";
					i = "7";
					loop53 = 8;
					loop54 = (i == "" ? 0 : double.Parse(i, cul));
					while (loop54 <= loop53) {
						c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Parry</td>";
						c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 3] + "</font></td>";
						i = (loop54 = loop54 + 1).ToString(cul);
					}
					c += "</tr>";
					c += "<tr>";
					i = "7";
					loop55 = 8;
					loop56 = (i == "" ? 0 : double.Parse(i, cul));
					while (loop56 <= loop55) {
						c = c + "<td width=" + '"'.ToString(cul) + "7%" + '"'.ToString(cul) + ">Extras</td>";
						c = c + "<td width=" + '"'.ToString(cul) + "" + '"'.ToString(cul) + "><font color=Red>" + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 6] + " " + var__main_tempwpns[(int)(i == "" ? 0 : double.Parse(i, cul)), 7] + "</font></td>";
						i = (loop56 = loop56 + 1).ToString(cul);
					}
					c += "</tr>";
				}
			}
			// The closing tag is followed by a line break, and the whole string is kept in wpns
			// for the |WEAPONS| placeholder.
			c += "</table><br>";
			wpns = c;
			// THAC0 comes from var__main_thaco, indexed by level. It uses row 3 unless the class
			// matches a name below: Sorcerer takes row 4, Thief row 2, and Priest, Druid or
			// Battlemage row 1. A null entry becomes an empty string.
			var__main_charthaco = var__main_thaco[3, (int)(var__main_level == "" ? 0 : double.Parse(var__main_level, cul))] ?? "";
			if (LCompareEqual(var__main_class, "Sorcerer")) {
				var__main_charthaco = var__main_thaco[4, (int)(var__main_level == "" ? 0 : double.Parse(var__main_level, cul))] ?? "";
			}
			if (LCompareEqual(var__main_class, "Thief")) {
				var__main_charthaco = var__main_thaco[2, (int)(var__main_level == "" ? 0 : double.Parse(var__main_level, cul))] ?? "";
			}
			if (LCompareEqual(var__main_class, "Priest")) {
				var__main_charthaco = var__main_thaco[1, (int)(var__main_level == "" ? 0 : double.Parse(var__main_level, cul))] ?? "";
			}
			if (LCompareEqual(var__main_class, "Druid")) {
				var__main_charthaco = var__main_thaco[1, (int)(var__main_level == "" ? 0 : double.Parse(var__main_level, cul))] ?? "";
			}
			if (LCompareEqual(var__main_class, "Battlemage")) {
				var__main_charthaco = var__main_thaco[1, (int)(var__main_level == "" ? 0 : double.Parse(var__main_level, cul))] ?? "";
			}
			// A null from ReadLine at end of file is turned into the "@eof@" marker that ends the
			// loop below.
			var__main_tline = ((System.IO.StreamReader)htStreams["_main_c2"]).ReadLine() ?? "@eof@";
			// Every placeholder call below runs for each template line, and the line held in
			// var__main_tline is written after them. Controls and fields are read again on every
			// pass.
			while (!LCompareEqual(var__main_tline, "@eof@")) {
				__main_processrtf("|NAME|", __main_textname.Text);
				// The class shown is the text in textboxoc when it is not empty; otherwise it is
				// the class from var__main_class.
				string charclass = var__main_class;
				if (!(__main_textboxoc.Text == "")) {
					charclass = __main_textboxoc.Text;
				}
				__main_processrtf("|CLASS|", charclass);
				__main_processrtf("|RACE|", __main_textboxrace.Text);
				__main_processrtf("|CREATE|", __main_textboxcreated.Text);
				__main_processrtf("|VERSION|", var__main_progversion);
				// The export date is formatted with the shared dateFormat and culture, not taken
				// from the form.
				__main_processrtf("|TODAY|", DateTime.Now.ToString(dateFormat, cul));
				__main_processrtf("|PLAYER|", __main_textboxparental.Text);
				__main_processrtf("|AGE|", __main_textboxage.Text);
				// Attribute scores are inserted as their stored strings. The same strings are
				// parsed below to index the var__main_attexp and var__main_sysres tables, so a
				// score that does not parse makes those lookups throw.
				__main_processrtf("|STR|", var__main_strength);
				__main_processrtf("|INT|", var__main_intelligence);
				__main_processrtf("|WIS|", var__main_wisdom);
				__main_processrtf("|CON|", var__main_constitution);
				__main_processrtf("|DEX|", var__main_dexterity);
				__main_processrtf("|CHA|", var__main_charisma);
				__main_processrtf("|MAG|", var__main_magic);
				//Build strength bonus string
				c = "";
				// The strength row of var__main_attexp is chosen by the score. Column 1 gives the
				// to-hit bonus and column 2 the damage bonus, and each is shown only when above
				// zero; an empty cell counts as 0. Values 1 and 2 give "+1 to hit, +2 damage".
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_strength == "" ? 0 : double.Parse(var__main_strength, cul)), 1]) ? "0" : var__main_attexp[(int)(var__main_strength == "" ? 0 : double.Parse(var__main_strength, cul)), 1], cul) > 0) {
					c = c + "+" + var__main_attexp[(int)(var__main_strength == "" ? 0 : double.Parse(var__main_strength, cul)), 1] + " to hit, ";
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_strength == "" ? 0 : double.Parse(var__main_strength, cul)), 2]) ? "0" : var__main_attexp[(int)(var__main_strength == "" ? 0 : double.Parse(var__main_strength, cul)), 2], cul) > 0) {
					c = c + "+" + var__main_attexp[(int)(var__main_strength == "" ? 0 : double.Parse(var__main_strength, cul)), 2] + " damage";
				}
				// When both strength bonuses are zero or missing, |STRBON| is empty; when only the
				// to-hit bonus exists, the text ends in ", ".
				__main_processrtf("|STRBON|", c);
				//* Build dex bonus string
				c = "";
				// Dexterity uses column 3 for the missile bonus when it is positive, and column 4
				// for AC only when it is negative, printed with its own sign, for example "-2 AC,
				// ". The form's dex bonus label is set or cleared as a side effect on every
				// template line.
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 3]) ? "0" : var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 3], cul) > 0) {
					c = c + "+" + var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 3] + " missile, ";
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 4]) ? "0" : var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 4], cul) < 0) {
					c = c + var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 4] + " AC, ";
					__main_labeldexbonus.Text = "Dex Bonus: " + var__main_attexp[(int)(var__main_dexterity == "" ? 0 : double.Parse(var__main_dexterity, cul)), 4];
				} else {
					__main_labeldexbonus.Text = "";
				}
				__main_processrtf("|DEXBON|", c);
				//* Build constitution bonus string
				c = "";
				// Constitution adds column 5 (HP) and column 6 (vs poison) when positive, and adds
				// the two var__main_sysres percentages only when the score is above 10.
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 5]) ? "0" : var__main_attexp[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 5], cul) > 0) {
					c = c + "+" + var__main_attexp[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 5] + " HP, ";
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 6]) ? "0" : var__main_attexp[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 6], cul) > 0) {
					c = c + "+" + var__main_attexp[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 6] + " vs poison, ";
				}
				if (double.Parse(var__main_constitution == ""?"0":var__main_constitution, cul) > 10) {
					c = c + "SysShk: " + var__main_sysres[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 1] + "% ";
				}
				if (double.Parse(var__main_constitution == ""?"0":var__main_constitution, cul) > 10) {
					c = c + "ResSrv: " + var__main_sysres[(int)(var__main_constitution == "" ? 0 : double.Parse(var__main_constitution, cul)), 2] + "% ";
				}
				// Rounds are the constitution score plus the level, so constitution 14 at level 3
				// gives "fight for 17 rounds". This part is always present, even when no bonus is.
				c = c + "fight for " + ((double.Parse(var__main_constitution == ""?"0":var__main_constitution, cul) + (double.Parse(var__main_level == ""?"0":var__main_level, cul)))).ToString(cul) + " rounds";
				__main_processrtf("|CONBON|", c);
				//* Build intelligence bonus string
				c = "";
				// Intelligence column 7 adds an initiative bonus when positive. Sorcerer and
				// Battlemage also get a scroll chance of five times the score, so intelligence 15
				// gives "Scribe scroll: 75%".
				if (double.Parse(string.IsNullOrEmpty(var__main_attexp[(int)(var__main_intelligence == "" ? 0 : double.Parse(var__main_intelligence, cul)), 7]) ? "0" : var__main_attexp[(int)(var__main_intelligence == "" ? 0 : double.Parse(var__main_intelligence, cul)), 7], cul) > 0) {
					c = c + "+" + var__main_attexp[(int)(var__main_intelligence == "" ? 0 : double.Parse(var__main_intelligence, cul)), 7] + " Init, ";
				}
				if (LCompareEqual(var__main_class, "Sorcerer") || LCompareEqual(var__main_class, "Battlemage")) {
					c = c + " Scribe scroll: " + ((double.Parse(var__main_intelligence == ""?"0":var__main_intelligence, cul) * 5)).ToString(cul) + "%, ";
				}
				__main_processrtf("|INTBON|", c);
				__main_processrtf("|LEVEL|", var__main_level);
				// Experience values use the "#,###,##0" pattern, so 12500 prints as 12,500 with
				// cul's group separator. |XPNEEDS| is next minus current, so 20000 minus 12500
				// gives 7,500, and the result goes negative if current exceeds next.
				__main_processrtf("|XP|", double.Parse(var__main_xp == ""?"0":var__main_xp, cul).ToString("#,###,##0", cul));
				__main_processrtf("|XPNEXT|", double.Parse(var__main_xpnext == ""?"0":var__main_xpnext, cul).ToString("#,###,##0", cul));
				__main_processrtf("|XPNEEDS|", (double.Parse(var__main_xpnext == ""?"0":var__main_xpnext, cul) - double.Parse(var__main_xp == ""?"0":var__main_xp, cul)).ToString("#,###,##0", cul));
				__main_processrtf("|HD|", var__main_hdtype);
				// HP is the numeric control's value formatted with cul; every hit-location figure
				// below is derived from it.
				__main_processrtf("|HP|", __main_numhp.Value.ToString(cul));
				// Hit-location values are fractions of the HP total rounded to whole numbers. With
				// 20 HP this gives head 3, chest 16, abdomen 12, arm 4 and leg 5. For values that
				// are not negative, "#0" and the "##0" used below print the same digits.
				__main_processrtf("|HEAD|", ((double)__main_numhp.Value * 0.15).ToString("#0", cul));
				__main_processrtf("|CHEST|", ((double)__main_numhp.Value * 0.8).ToString("#0", cul));
				__main_processrtf("|ABD|", ((double)__main_numhp.Value * 0.6).ToString("#0", cul));
				__main_processrtf("|LIMB|", "Use ARM or LEG");
				__main_processrtf("|ARM|", ((double)__main_numhp.Value * 0.2).ToString("#0", cul));
				__main_processrtf("|LEG|", ((double)__main_numhp.Value * 0.25).ToString("#0", cul));
				// LOCHITS packs all five figures into one string, so 20 HP gives "Hd:3 Ch:16 Ab:12
				// Ar:4 Lg:5".
				c = "Hd:" + ((double)__main_numhp.Value * 0.15).ToString("##0", cul) + " Ch:" + ((double)__main_numhp.Value * 0.8).ToString("##0", cul) + " Ab:" + ((double)__main_numhp.Value * 0.6).ToString("##0", cul) + " Ar:" + ((double)__main_numhp.Value * 0.2).ToString("##0", cul) + " Lg:" + ((double)__main_numhp.Value * 0.25).ToString("##0", cul);
				__main_processrtf("|LOCHITS|", c);
				__main_processrtf("|HEAD|", ((double)__main_numhp.Value * 0.15).ToString("##0", cul));
				__main_processrtf("|CHEST|", ((double)__main_numhp.Value * 0.8).ToString("##0", cul));
				__main_processrtf("|ABDOMEN|", ((double)__main_numhp.Value * 0.6).ToString("##0", cul));
				__main_processrtf("|LIMB|", ((double)__main_numhp.Value * 0.2).ToString("##0", cul) + "/" + ((double)__main_numhp.Value * 0.25).ToString("##0", cul));
				// The AC text is the displayed text of the entry selected in the armour-class
				// combo box.
				__main_processrtf("|AC|", __main_comboboxac.Items[(int)__main_comboboxac.SelectedIndex].ToString());
				__main_processrtf("|ARMOUR|", __main_textboxarmour.Text);
				__main_processrtf("|LANGS|", __main_textboxlangs.Text);
				__main_processrtf("|THAC0|", var__main_charthaco);
				// Weapon slots 1 to 9 each fill six tags from the var__main_weapongrid row with
				// the same number: name from column 1, attack 2, damage 4, critical 5 and parry 3,
				// with extras from column 6 plus var__main_weapons column 3. A slot is filled only
				// when var__main_weapons column 1 parses above zero; otherwise all six tags become
				// a single space. These read the grid directly, not the packed temp array, so slot
				// numbers match grid rows.
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[1, 1]) ? "0" : var__main_weapons[1, 1], cul) > 0) {
					__main_processrtf("|W1NAME|", var__main_weapongrid[1, 1] == null ? "" : var__main_weapongrid[1, 1]);
					__main_processrtf("|W1ATT|", var__main_weapongrid[1, 2] == null ? "" : var__main_weapongrid[1, 2]);
					__main_processrtf("|W1DMG|", var__main_weapongrid[1, 4] == null ? "" : var__main_weapongrid[1, 4]);
					__main_processrtf("|W1CRIT|", var__main_weapongrid[1, 5] == null ? "" : var__main_weapongrid[1, 5]);
					__main_processrtf("|W1PAR|", var__main_weapongrid[1, 3] == null ? "" : var__main_weapongrid[1, 3]);
					__main_processrtf("|W1EXT|", (var__main_weapongrid[1, 6] == null ?"":var__main_weapongrid[1, 6]) + " " + (var__main_weapons[1, 3] == null ? "" : var__main_weapons[1, 3]));
				} else {
					__main_processrtf("|W1NAME|", " ");
					__main_processrtf("|W1ATT|", " ");
					__main_processrtf("|W1DMG|", " ");
					__main_processrtf("|W1CRIT|", " ");
					__main_processrtf("|W1PAR|", " ");
					__main_processrtf("|W1EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[2, 1]) ? "0" : var__main_weapons[2, 1], cul) > 0) {
					__main_processrtf("|W2NAME|", var__main_weapongrid[2, 1] == null ? "" : var__main_weapongrid[2, 1]);
					__main_processrtf("|W2ATT|", var__main_weapongrid[2, 2] == null ? "" : var__main_weapongrid[2, 2]);
					__main_processrtf("|W2DMG|", var__main_weapongrid[2, 4] == null ? "" : var__main_weapongrid[2, 4]);
					__main_processrtf("|W2CRIT|", var__main_weapongrid[2, 5] == null ? "" : var__main_weapongrid[2, 5]);
					__main_processrtf("|W2PAR|", var__main_weapongrid[2, 3] == null ? "" : var__main_weapongrid[2, 3]);
					__main_processrtf("|W2EXT|", (var__main_weapongrid[2, 6] == null ?"":var__main_weapongrid[2, 6]) + " " + (var__main_weapons[2, 3] == null ? "" : var__main_weapons[2, 3]));
				} else {
					__main_processrtf("|W2NAME|", " ");
					__main_processrtf("|W2ATT|", " ");
					__main_processrtf("|W2DMG|", " ");
					__main_processrtf("|W2CRIT|", " ");
					__main_processrtf("|W2PAR|", " ");
					__main_processrtf("|W2EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[3, 1]) ? "0" : var__main_weapons[3, 1], cul) > 0) {
					__main_processrtf("|W3NAME|", var__main_weapongrid[3, 1] == null ? "" : var__main_weapongrid[3, 1]);
					__main_processrtf("|W3ATT|", var__main_weapongrid[3, 2] == null ? "" : var__main_weapongrid[3, 2]);
					__main_processrtf("|W3DMG|", var__main_weapongrid[3, 4] == null ? "" : var__main_weapongrid[3, 4]);
					__main_processrtf("|W3CRIT|", var__main_weapongrid[3, 5] == null ? "" : var__main_weapongrid[3, 5]);
					__main_processrtf("|W3PAR|", var__main_weapongrid[3, 3] == null ? "" : var__main_weapongrid[3, 3]);
					__main_processrtf("|W3EXT|", (var__main_weapongrid[3, 6] == null ?"":var__main_weapongrid[3, 6]) + " " + (var__main_weapons[3, 3] == null ? "" : var__main_weapons[3, 3]));
				} else {
					__main_processrtf("|W3NAME|", " ");
					__main_processrtf("|W3ATT|", " ");
					__main_processrtf("|W3DMG|", " ");
					__main_processrtf("|W3CRIT|", " ");
					__main_processrtf("|W3PAR|", " ");
					__main_processrtf("|W3EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[4, 1]) ? "0" : var__main_weapons[4, 1], cul) > 0) {
					__main_processrtf("|W4NAME|", var__main_weapongrid[4, 1] == null ? "" : var__main_weapongrid[4, 1]);
					__main_processrtf("|W4ATT|", var__main_weapongrid[4, 2] == null ? "" : var__main_weapongrid[4, 2]);
					__main_processrtf("|W4DMG|", var__main_weapongrid[4, 4] == null ? "" : var__main_weapongrid[4, 4]);
					__main_processrtf("|W4CRIT|", var__main_weapongrid[4, 5] == null ? "" : var__main_weapongrid[4, 5]);
					__main_processrtf("|W4PAR|", var__main_weapongrid[4, 3] == null ? "" : var__main_weapongrid[4, 3]);
					__main_processrtf("|W4EXT|", (var__main_weapongrid[4, 6] == null ?"":var__main_weapongrid[4, 6]) + " " + (var__main_weapons[4, 3] == null ? "" : var__main_weapons[4, 3]));
				} else {
					__main_processrtf("|W4NAME|", " ");
					__main_processrtf("|W4ATT|", " ");
					__main_processrtf("|W4DMG|", " ");
					__main_processrtf("|W4CRIT|", " ");
					__main_processrtf("|W4PAR|", " ");
					__main_processrtf("|W4EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[5, 1]) ? "0" : var__main_weapons[5, 1], cul) > 0) {
					__main_processrtf("|W5NAME|", var__main_weapongrid[5, 1] == null ? "" : var__main_weapongrid[5, 1]);
					__main_processrtf("|W5ATT|", var__main_weapongrid[5, 2] == null ? "" : var__main_weapongrid[5, 2]);
					__main_processrtf("|W5DMG|", var__main_weapongrid[5, 4] == null ? "" : var__main_weapongrid[5, 4]);
					__main_processrtf("|W5CRIT|", var__main_weapongrid[5, 5] == null ? "" : var__main_weapongrid[5, 5]);
					__main_processrtf("|W5PAR|", var__main_weapongrid[5, 3] == null ? "" : var__main_weapongrid[5, 3]);
					__main_processrtf("|W5EXT|", (var__main_weapongrid[5, 6] == null ?"":var__main_weapongrid[5, 6]) + " " + (var__main_weapons[5, 3] == null ? "" : var__main_weapons[5, 3]));
				} else {
					__main_processrtf("|W5NAME|", " ");
					__main_processrtf("|W5ATT|", " ");
					__main_processrtf("|W5DMG|", " ");
					__main_processrtf("|W5CRIT|", " ");
					__main_processrtf("|W5PAR|", " ");
					__main_processrtf("|W5EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[6, 1]) ? "0" : var__main_weapons[6, 1], cul) > 0) {
					__main_processrtf("|W6NAME|", var__main_weapongrid[6, 1] == null ? "" : var__main_weapongrid[6, 1]);
					__main_processrtf("|W6ATT|", var__main_weapongrid[6, 2] == null ? "" : var__main_weapongrid[6, 2]);
					__main_processrtf("|W6DMG|", var__main_weapongrid[6, 4] == null ? "" : var__main_weapongrid[6, 4]);
					__main_processrtf("|W6CRIT|", var__main_weapongrid[6, 5] == null ? "" : var__main_weapongrid[6, 5]);
					__main_processrtf("|W6PAR|", var__main_weapongrid[6, 3] == null ? "" : var__main_weapongrid[6, 3]);
					__main_processrtf("|W6EXT|", (var__main_weapongrid[6, 6] == null ?"":var__main_weapongrid[6, 6]) + " " + (var__main_weapons[6, 3] == null ? "" : var__main_weapons[6, 3]));
				} else {
					__main_processrtf("|W6NAME|", " ");
					__main_processrtf("|W6ATT|", " ");
					__main_processrtf("|W6DMG|", " ");
					__main_processrtf("|W6CRIT|", " ");
					__main_processrtf("|W6PAR|", " ");
					__main_processrtf("|W6EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[7, 1]) ? "0" : var__main_weapons[7, 1], cul) > 0) {
					__main_processrtf("|W7NAME|", var__main_weapongrid[7, 1] == null ? "" : var__main_weapongrid[7, 1]);
					__main_processrtf("|W7ATT|", var__main_weapongrid[7, 2] == null ? "" : var__main_weapongrid[7, 2]);
					__main_processrtf("|W7DMG|", var__main_weapongrid[7, 4] == null ? "" : var__main_weapongrid[7, 4]);
					__main_processrtf("|W7CRIT|", var__main_weapongrid[7, 5] == null ? "" : var__main_weapongrid[7, 5]);
					__main_processrtf("|W7PAR|", var__main_weapongrid[7, 3] == null ? "" : var__main_weapongrid[7, 3]);
					__main_processrtf("|W7EXT|", (var__main_weapongrid[7, 6] == null ?"":var__main_weapongrid[7, 6]) + " " + (var__main_weapons[7, 3] == null ? "" : var__main_weapons[7, 3]));
				} else {
					__main_processrtf("|W7NAME|", " ");
					__main_processrtf("|W7ATT|", " ");
					__main_processrtf("|W7DMG|", " ");
					__main_processrtf("|W7CRIT|", " ");
					__main_processrtf("|W7PAR|", " ");
					__main_processrtf("|W7EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[8, 1]) ? "0" : var__main_weapons[8, 1], cul) > 0) {
					__main_processrtf("|W8NAME|", var__main_weapongrid[8, 1] == null ? "" : var__main_weapongrid[8, 1]);
					__main_processrtf("|W8ATT|", var__main_weapongrid[8, 2] == null ? "" : var__main_weapongrid[8, 2]);
					__main_processrtf("|W8DMG|", var__main_weapongrid[8, 4] == null ? "" : var__main_weapongrid[8, 4]);
					__main_processrtf("|W8CRIT|", var__main_weapongrid[8, 5] == null ? "" : var__main_weapongrid[8, 5]);
					__main_processrtf("|W8PAR|", var__main_weapongrid[8, 3] == null ? "" : var__main_weapongrid[8, 3]);
					__main_processrtf("|W8EXT|", (var__main_weapongrid[8, 6] == null ?"":var__main_weapongrid[8, 6]) + " " + (var__main_weapons[8, 3] == null ? "" : var__main_weapons[8, 3]));
				} else {
					__main_processrtf("|W8NAME|", " ");
					__main_processrtf("|W8ATT|", " ");
					__main_processrtf("|W8DMG|", " ");
					__main_processrtf("|W8CRIT|", " ");
					__main_processrtf("|W8PAR|", " ");
					__main_processrtf("|W8EXT|", " ");
				}
				if (double.Parse(string.IsNullOrEmpty(var__main_weapons[9, 1]) ? "0" : var__main_weapons[9, 1], cul) > 0) {
					__main_processrtf("|W9NAME|", var__main_weapongrid[9, 1] == null ? "" : var__main_weapongrid[9, 1]);
					__main_processrtf("|W9ATT|", var__main_weapongrid[9, 2] == null ? "" : var__main_weapongrid[9, 2]);
					__main_processrtf("|W9DMG|", var__main_weapongrid[9, 4] == null ? "" : var__main_weapongrid[9, 4]);
					__main_processrtf("|W9CRIT|", var__main_weapongrid[9, 5] == null ? "" : var__main_weapongrid[9, 5]);
					__main_processrtf("|W9PAR|", var__main_weapongrid[9, 3] == null ? "" : var__main_weapongrid[9, 3]);
					__main_processrtf("|W9EXT|", (var__main_weapongrid[9, 6] == null ?"":var__main_weapongrid[9, 6]) + " " + (var__main_weapons[9, 3] == null ? "" : var__main_weapons[9, 3]));
				} else {
					__main_processrtf("|W9NAME|", " ");
					__main_processrtf("|W9ATT|", " ");
					__main_processrtf("|W9DMG|", " ");
					__main_processrtf("|W9CRIT|", " ");
					__main_processrtf("|W9PAR|", " ");
					__main_processrtf("|W9EXT|", " ");
				}
				// The description is the one field passed through __main_processrtflines rather
				// than __main_processrtf.
				__main_processrtflines("|DESC|", __main_textboxdesc.Text);
				__main_processrtf("|EQUIP|", __main_textboxequip.Text);
				__main_processrtf("|ITEMS|", __main_textboxitems.Text);
				// These tags copy label texts as they currently stand on the form, so they show
				// whatever the earlier calculations last displayed.
				__main_processrtf("|STI|", __main_labelsti.Text);
				__main_processrtf("|DODGE|", __main_labeldodge.Text);
				__main_processrtf("|SKILLS|", __main_labelskilldetails.Text);
				__main_processrtf("|SPOINTS|", __main_numspellpoints.Value.ToString(cul));
				// The activation figure is magic plus level, so magic 12 at level 3 gives 15.
				__main_processrtf("|ACTIVATE|", (double.Parse(var__main_magic == ""?"0":var__main_magic, cul) + (double.Parse(var__main_level == ""?"0":var__main_level, cul))).ToString(cul));
				// Writes one "[_]" per spell point, so 3 points give "[_][_][_]" and 0 points give
				// an empty string.
				c = "";
				i = "1";
				loop99 = (double)__main_numspellpoints.Value;
				loop100 = (i == "" ? 0 : double.Parse(i, cul));
				while (loop100 <= loop99) {
					c = c + "[_]";
					i = (loop100 = loop100 + 1).ToString(cul);
				}
				__main_processrtf("|SPELLPOINTBOXES|", c);
				// The spell list and both tables were built once before the loop, so these
				// insertions are identical on every template line.
				__main_processrtf("|SPELLS|", spells);
				__main_processrtf("|SPELLSTABLE|", var__main_tempspellstable);
				__main_processrtf("|SPELLSPERLEVEL|", __main_labelspellslevel.Text);
				__main_processrtf("|WEAPONS|", wpns);
				((System.IO.StreamWriter)htStreams["_main_c1"]).WriteLine(var__main_tline);
				// The next line is read only after the current one has been written, and the
				// end-of-file null again becomes the loop's marker.
				var__main_tline = ((System.IO.StreamReader)htStreams["_main_c2"]).ReadLine() ?? "@eof@";
			}
			// Closing the writer ends the output file. Both keys are removed from htStreams so
			// that the next export can add them again.
			if (htStreams.Contains("_main_c1")) {
				((IStream)htStreams["_main_c1"]).Close();
				htStreams.Remove("_main_c1");
				System.GC.Collect();
			}
			if (htStreams.Contains("_main_c2")) {
				((IStream)htStreams["_main_c2"]).Close();
				htStreams.Remove("_main_c2");
				System.GC.Collect();
			}
			// The cursor and menus are restored only after both streams are closed, and the
			// confirmation message names the exported character.
			Cursor.Current = Cursors.Default;
			__main_menuscreens.Enabled = true;
			__main_menufiles.Enabled = true;
			MessageBox.Show(__main_textname.Text + " exported to HTM", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			return "";
			} catch (Exception ex) {
				// Closes both streams and re-enables the menus, so a failed export does not block
				// the next one.
				if (htStreams.Contains("_main_c1")) {
					((IStream)htStreams["_main_c1"]).Close();
					htStreams.Remove("_main_c1");
				}
				if (htStreams.Contains("_main_c2")) {
					((IStream)htStreams["_main_c2"]).Close();
					htStreams.Remove("_main_c2");
				}
				__main_menuscreens.Enabled = true;
				__main_menufiles.Enabled = true;
				// The method name is passed along with the exception to the error display, and
				// this path returns an empty string just as the success path does.
				ShowError(ex, "_main_exportchar");
				return "";
			}
		}
}
}
