/*
 * Rolls four six-sided dice and keeps the sum of the highest three in var__main_rolledme. It also
 * fills the spellbook list box from one .gcs text file per entry in the spell-table combo box. The
 * spellbook button handler calls the loader before showing the form, so the list is rebuilt from
 * disk each time the form opens. Loops count with a string index that is parsed through cul on
 * every pass. Each method passes any exception to ShowError and returns an empty string.
 */
using System;

namespace Dbasic {
	public partial class b4p {
		/// <summary>
		/// Drops the lowest of four dice by overwriting its slot with "0" and then adding all four
		/// slots. For example, rolls 3, 5, 2, 2 mark slot 3 as lowest, and the sum is 3+5+0+2 = 10.
		/// </summary>
		private string __main_rollme() {
		string var_temp_1 = "";
		string var_acevar = "";
		string var_acemaxed = "";
		string var_bobrokenthematrix_123 = "";
		string var_tempo2 = "";
		string var_tempo2_165 = "";
		string var_tempo2_181 = "";
		string var_tempo2_178 = "";
		double var_main_i, var_temp_1_170, var_main_r, var_temp_2_172, var_main_s, var_temp_3_174;
		string retval;
		try {
                // Fills slots 1 to 4 of var__main_dicerolls. rnd.Next(1, 7) excludes its upper
                // bound, so each value is 1 to 6, and slot 0 is never written.
                var_temp_1 = "1";
                var_main_i = 4;
                var_temp_1_170 = (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul));
                while (var_temp_1_170 <= var_main_i) {
                    this.var__main_dicerolls[(int) (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul))] = rnd.Next(1, 7).ToString(cul);
                    var_temp_1_170 = var_temp_1_170 + 1;
                    var_temp_1 = var_temp_1_170.ToString(cul);
                }
                
                // acevar starts at 6 and the test below is strict, so a 6 never counts as lowest.
                // On a tie the earliest slot wins: in 3, 5, 2, 2 slot 3 is chosen and slot 4 is
                // not.
                var_acevar = "6";
                var_acemaxed = "0";
                var_bobrokenthematrix_123 = "";
                var_temp_1 = "1";
                var_main_r = 4;
                var_temp_2_172 = (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul));
                while (var_temp_2_172 <= var_main_r) {
                    var_tempo2 = this.var__main_dicerolls[(int) (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul))];
                    var_bobrokenthematrix_123 = var_bobrokenthematrix_123 + (var_tempo2 == null? "": var_tempo2) + " ";
                    var_tempo2_165 = this.var__main_dicerolls[(int) (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul))];
                    if ((var_tempo2_165 == null? 0: double.Parse(var_tempo2_165 == ""? "0": var_tempo2_165, cul)) < (var_acevar == ""? 0: double.Parse(var_acevar, cul))) {
                        var_acemaxed = var_temp_1;
                        var_tempo2_181 = this.var__main_dicerolls[(int) (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul))];
                        var_acevar = (var_tempo2_181 == null? "": var_tempo2_181);
                    }
                    ;
                    var_temp_2_172 = var_temp_2_172 + 1;
                    var_temp_1 = var_temp_2_172.ToString(cul);
                }
                
                // acemaxed is still "0" only when all four dice are 6, so slot 4 is dropped
                // instead; any slot would give the same sum of 18.
                if (this.LCompareEqual(var_acemaxed, "0")) {
                    var_acemaxed = "4";
                }
                ;
                var_bobrokenthematrix_123 = var_bobrokenthematrix_123 + "lowest " + var_acevar + " roll" + var_acemaxed;
                // This changes the shared roll array itself, so after the call the dropped die
                // reads "0" to any other code.
                this.var__main_dicerolls[(int) (var_acemaxed == ""? 0: double.Parse(var_acemaxed, cul))] = "0";
                // The text restarts as a running total, "0", which the summing loop parses back to
                // a number and adds to on each pass.
                var_bobrokenthematrix_123 = "0";
                var_temp_1 = "1";
                var_main_s = 4;
                var_temp_3_174 = (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul));
                while (var_temp_3_174 <= var_main_s) {
                    var_tempo2_178 = this.var__main_dicerolls[(int) (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul))];
                    var_bobrokenthematrix_123 = ((var_bobrokenthematrix_123 == ""? 0: double.Parse(var_bobrokenthematrix_123, cul)) + (var_tempo2_178 == null? 0: double.Parse(var_tempo2_178 == ""? "0": var_tempo2_178, cul))).ToString(cul);
                    {
                        var_temp_3_174 = var_temp_3_174 + 1;
                        var_temp_1 = var_temp_3_174.ToString(cul);
                    }
                }
                
                // The result is kept as text in the field; the return value is always empty.
                this.var__main_rolledme = var_bobrokenthematrix_123;
                retval = "";
                return retval;
            }
            catch(Exception e) {
                ShowError(e, "_main_rollme");
            }
            return "";
		}
		/// <summary>
		/// Loading comes first so the list matches the current .gcs files when the form appears.
		/// </summary>
		private string __main_buttonbook_click() {
            try {
                this.__main_loadspellbook();
                this.__main_formspellbook.show();
                return "";
            }
            catch(Exception e) {
                ShowError(e, "_main_buttonbook_click");
            }
            return "";
		}
		/// <summary>
		/// Ignores the index and value it is given and does nothing.
		/// </summary>
		private string __main_listboxspellbook_selectionchanged(string var__main_index, string var__main_value) {
            try {
                return "";
            }
            catch(Exception e) {
                ShowError(e, "_main_listboxspellbook_selectionchanged");
            }
            return "";
		}
		/// <summary>
		/// For each combo-box entry, reads b4pdir/&lt;entry&gt;.gcs as UTF-8 and adds every line,
		/// tagged with a short code built from the entry name, to the list box.
		/// </summary>
		private string __main_loadspellbook() {
		string var_temp_1 = "";
		string var_temp_2 = "";
		string var_tmpfilename = "";
		string var_linebuffer = "";
		string var_temp_3 = "";
		string var_roguestone = "";
		double var_main_i, var_temp_1_284, var_main_m, var_temp_2_292;
		string retval;
		try {
                // Clearing first keeps repeated openings from adding the same lines again.
                this.__main_listboxspellbook.Items.Clear();
                var_temp_1 = "0";
                var_main_i = this.__main_combospelltable.Items.Count - 1;
                var_temp_1_284 = (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul));
                while (var_temp_1_284 <= var_main_i) {
                    var_tmpfilename = this.__main_combospelltable.Items[(int) (var_temp_1 == ""? 0: double.Parse(var_temp_1, cul))].ToString();
                    var_temp_3 = var_tmpfilename + ".gcs";
                    // Every file uses the fixed key "_main_c2", so its entry must be removed
                    // before the next file is opened, as the code below and the catch do.
                    this.htStreams.Add("_main_c2", new CStreamReader(System.IO.Path.Combine(this.b4pdir, var_temp_3), System.Text.Encoding.UTF8));
                    var_temp_2 = "1";
                    var_main_m = 1000;
                    var_temp_2_292 = (var_temp_2 == ""? 0: double.Parse(var_temp_2, cul));
                    // Reads at most 1000 lines per file; any lines after that are not added.
                    while (var_temp_2_292 <= var_main_m) {
                        var_roguestone = ((System.IO.StreamReader) this.htStreams["_main_c2"]).ReadLine();
                        // A null from ReadLine, meaning end of stream, becomes the "@eof@"
                        // sentinel. A line in the file that equals "@eof@" therefore also ends
                        // reading of that file.
                        if (var_roguestone != null) {
                            var_linebuffer = var_roguestone;
                        }
                        else {
                            var_linebuffer = "@eof@";
                        }
                        if (LCompareEqual(var_linebuffer, "@eof@")) {
                            break;
                        }
                        // The tag is SubString(name, 0, 2) plus SubString(name, Length-1, 1). For
                        // an entry named "Arcane1" the arguments are (0, 2) and (6, 1), so a line
                        // "Fireball" would show as "Fireball (Ar1)".
                        var_linebuffer = var_linebuffer + " (" + this.Other.SubString(var_tmpfilename, 0, 2);
                        var_linebuffer += this.Other.SubString(var_tmpfilename, (int) (var_tmpfilename.Length - 1), 1);
                        var_linebuffer += ")";
                        this.__main_listboxspellbook.Items.Add(var_linebuffer);
                        var_temp_2_292 = var_temp_2_292 + 1;
                        var_temp_2 = var_temp_2_292.ToString(cul);
                    }
                    
                    
                    // Closing and removing the entry frees "_main_c2" for the next file's Add.
                    if (this.htStreams.Contains("_main_c2")) {
                        ((IStream) this.htStreams["_main_c2"]).Close();
                        this.htStreams.Remove("_main_c2");
                        System.GC.Collect();
                    }
                    ;
                    var_temp_1_284 = var_temp_1_284 + 1;
                    var_temp_1 = var_temp_1_284.ToString(cul);
                }
                ;
                retval = "";
                return retval;
            }
            catch(Exception e) {
                // Releases a stream left open by a failure, so a later call can register
                // "_main_c2" again.
                if (this.htStreams.Contains("_main_c2")) {
                    ((IStream) this.htStreams["_main_c2"]).Close();
                    this.htStreams.Remove("_main_c2");
                }
                ShowError(e, "_main_loadspellbook");
            }
            return "";
		}
	}
}
