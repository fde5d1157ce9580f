/*
 * Handles a group of form events: choosing an armour entry to set the armour class, exporting the
 * spell tables as linked HTML pages, listing spells whose files are missing, sorting two list
 * boxes, switching the checked slot among menu items c1 to c8, and rolling seven attributes. Most
 * button handlers only forward to the menu handler with the matching name. Every handler catches
 * any exception, passes it to ShowError together with its own name, and returns an empty string.
 * File streams are kept in the shared htStreams table under fixed keys, so a key must be closed
 * and removed before it can be added again. Counters and numbers are held as strings, parsed with
 * the culture cul, and an empty string is read as zero.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace Dbasic {
    public partial class b4p {

        /// <summary>
        /// Runs when the armour combo box selection changes. It reads the number after the colon in
        /// the chosen entry and adds the dexterity modifier to get a new armour class. It asks the
        /// user to accept that value. On Yes, it selects the matching entry in comboboxac and
        /// copies the text before the colon into the armour text box.
        /// </summary>
        private string __main_comboboxaceg_selectionchanged(string var__main_index, string var__main_value) {
            string var__main_agetext = "";
            string var__main_cutpos = "";
            string var__main_astring = "";
            string var__main_modifier = "";
            string var__main_newac = "";
            string var__main_agequest = "";
            string var__main_ac = "";
            string var__main_k = "";
            double var__main_lastindex, var__main_counter;
        
            try {
                // SelectedIndex must point at a real item. With no selection it is -1, the indexer
                // throws, and ShowError reports the failure.
                var__main_agetext = __main_comboboxaceg.Items[__main_comboboxaceg.SelectedIndex].ToString();
                // This is the position of the first colon, or -1 if the entry has no colon. The
                // next line starts reading one character after it.
                var__main_cutpos = (Double.Parse(var__main_agetext.IndexOf(":", 0).ToString(cul), cul)).ToString(cul);
                // The text after the colon must parse as a number, or Double.Parse throws and
                // nothing changes. For example, with "Leather:8" the colon is at 7, reading starts
                // at 8, and the value is 8.
                var__main_astring = (Double.Parse(this.Other.SubString(var__main_agetext, (int)(Double.Parse(var__main_cutpos == "" ? "0" : var__main_cutpos, cul) + 1), (int)(var__main_agetext.Length - Double.Parse(var__main_cutpos == "" ? "0" : var__main_cutpos, cul))), cul)).ToString(cul);
                // The modifier is column 4 of the attexp row whose index is the current dexterity
                // value. An empty dexterity reads row 0.
                var__main_modifier = var__main_attexp[(int)Double.Parse(var__main_dexterity == "" ? "0" : var__main_dexterity, cul), 4];
                // A null modifier cell counts as zero, while an empty one parses as zero. With a
                // base of 8 and a modifier of "-2", the new AC is "6" and the prompt reads "Accept
                // AC6 as your AC?".
                var__main_newac = (Double.Parse(var__main_astring == "" ? "0" : var__main_astring, cul) + (var__main_modifier == null ? 0 : Double.Parse(var__main_modifier == "" ? "0" : var__main_modifier, cul))).ToString(cul);
                // Everything before the colon, such as "Leather", becomes the armour name that is
                // shown if the user accepts.
                var__main_ac = this.Other.SubString(var__main_agetext, 0, (int)Double.Parse(var__main_cutpos == "" ? "0" : var__main_cutpos, cul));
                var__main_agequest = ((int)MessageBox.Show("Accept AC" + var__main_newac + " as your AC?", "Armour Selector", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)).ToString(cul);
                // MessageBox.Show returns DialogResult.Yes, numeric value 6, when the Yes button
                // is pressed. Any other answer leaves both controls unchanged.
                if (LCompareEqual(var__main_agequest, "6")) {
                    var__main_k = "0";
                    // The counter walks the items of comboboxac from 0 to Count - 1. k holds the
                    // same count as text, and the item index is read from k.
                    var__main_lastindex = __main_comboboxac.Items.Count - 1;
                    var__main_counter = Double.Parse(var__main_k == "" ? "0" : var__main_k, cul);
                    while ((var__main_counter <= var__main_lastindex)) {
                        // The scan does not stop at the first match. If several items equal the
                        // new AC, the last one stays selected. If none match, neither the
                        // selection nor the armour text changes.
                        if (RCompareEqual(__main_comboboxac.Items[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString(), var__main_newac)) {
                            __main_comboboxac.SelectedIndex = (int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul);
                            __main_textboxarmour.Text = var__main_ac;
                        }
                        var__main_counter = var__main_counter + 1;
                        var__main_k = var__main_counter.ToString(cul);
                    }
                }
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_comboboxaceg_selectionchanged");
                return "";
            }
        }

        /// <summary>
        /// When the stats form closes, the XP calculation handler runs, so it works from whatever
        /// values the form left behind.
        /// </summary>
        private string __main_formstats_close() {
            try {
                __main_buttoncalcxp_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_formstats_close");
                return "";
            }
        }

        /// <summary>
        /// Builds a framed HTML spellbook in the SpellWeb folder under b4pdir. GSpells.htm holds
        /// two frames, a contents frame on the left and a page frame on the right.
        /// GSpellsContents.htm lists each spell table as a heading followed by an ordered list of
        /// links. Each spell gets its own page, built from the text of its .gcl file.
        /// </summary>
        private string __main_menuexportspells_click() {
            string var__main_celementfilename = "";
            string var__main_celementfilename2 = "";
            string var__main_spell = "";
            string var__main_tell = "";
            string var__main_lowertablename = "";
            string var__main_lowertablename2 = "";
            string var__main_spellfilename = "";
            string var__main_spellfilename2 = "";
            string var__main_onechar = "";
            string var__main_k = "";
            string var__main_i = "";
            double var__main_lasttable, var__main_tablecounter, var__main_lastline, var__main_linecounter, var__main_lastchar;
        
            try {
                // CreateDirectory does nothing if the folder already exists, so running the export
                // again overwrites the pages in place.
                Directory.CreateDirectory(Path.Combine(this.b4pdir, @"SpellWeb"));
                // The false argument passed to the writer follows the usual StreamWriter append
                // flag, so both top-level files are replaced on every export. Hashtable.Add throws
                // if a key is still present from an earlier run, which is why the catch block
                // removes every key.
                htStreams.Add("_main_wsc0", new Dbasic.CStreamWriter(Path.Combine(this.b4pdir, @"SpellWeb\GSpells.htm"), false, System.Text.Encoding.UTF8));
                htStreams.Add("_main_wsc1", new Dbasic.CStreamWriter(Path.Combine(this.b4pdir, @"SpellWeb\GSpellsContents.htm"), false, System.Text.Encoding.UTF8));
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"<html>");
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"<frameset rows=" + ((char)(34)).ToString(cul) + @"*" + ((char)(34)).ToString(cul) + @" cols=" + ((char)(34)).ToString(cul) + @"177,841" + ((char)(34)).ToString(cul) + @">");
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"<frame name=" + ((char)(34)).ToString(cul) + @"left" + ((char)(34)).ToString(cul) + @" src=" + ((char)(34)).ToString(cul) + @"GSpellsContents.htm" + ((char)(34)).ToString(cul) + @" />");
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"<frame name=" + ((char)(34)).ToString(cul) + @"right" + ((char)(34)).ToString(cul) + @"/>");
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"</frameset>");
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"<body>");
                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<html>");
                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<head>");
                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<base target=" + ((char)(34)).ToString(cul) + @"right" + ((char)(34)).ToString(cul) + @">");
                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"</head>");
                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<body>");
                // The outer loop visits each entry of combospelltable by position. k holds the
                // same index as a string and is used for every item lookup.
                var__main_k = "0";
                var__main_lasttable = __main_combospelltable.Items.Count - 1;
                var__main_tablecounter = Double.Parse(var__main_k == "" ? "0" : var__main_k, cul);
                while ((var__main_tablecounter <= var__main_lasttable)) {
                    // The table's spell list is read from a file with the table's own name plus
                    // ".gcs", located directly in b4pdir.
                    var__main_celementfilename = __main_combospelltable.Items[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString() + @".gcs";
                    // This flag is "1" while the current table's list is still open in the
                    // contents page. The first end-of-file read closes the list and clears the
                    // flag.
                    var__main_celementfilename2 = "1";
                    ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<h3>" + __main_combospelltable.Items[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString() + @"</h3>");
                    ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<ol>");
                    // The reader for the .gcs file uses the key _main_wsc2. It is closed and
                    // removed after the table is done, so the next table can add the same key
                    // again.
                    htStreams.Add("_main_wsc2", new Dbasic.CStreamReader(Path.Combine(this.b4pdir, var__main_celementfilename), System.Text.Encoding.UTF8));
                    var__main_i = "1";
                    // Up to 1000 lines are read from each .gcs file, counting from 1. Lines after
                    // the 1000th are never read.
                    var__main_lastline = Double.Parse(@"1000", cul);
                    var__main_linecounter = Double.Parse(var__main_i == "" ? "0" : var__main_i, cul);
                    while ((var__main_linecounter <= var__main_lastline)) {
                        // Each line is taken as one spell name. Once the file runs out, ReadLine
                        // returns null, which is replaced by the marker "@eof@" so the checks
                        // below can treat it as text.
                        var__main_spell = ((StreamReader)(htStreams["_main_wsc2"])).ReadLine();
                        var__main_tell = var__main_spell;
                        var__main_celementfilename = var__main_spell == null ? "@eof@" : var__main_spell;
                        // This inner loop copies the name one character at a time into a version
                        // that is safe to use as a file name. Backslash and slash become "-" and
                        // an apostrophe becomes a space. For example, "Cure/Heal Elf's" becomes
                        // "Cure-Heal Elf s".
                        var__main_lowertablename = "";
                        var__main_lowertablename2 = "0";
                        // For the marker "@eof@" this also runs, over its five characters, but the
                        // result is not used.
                        var__main_lastchar = (var__main_celementfilename.Length - 1);
                        while ((Double.Parse(var__main_lowertablename2 == "" ? "0" : var__main_lowertablename2, cul) <= var__main_lastchar)) {
                            var__main_onechar = (this.Other.SubString(var__main_celementfilename, (int)Double.Parse(var__main_lowertablename2 == "" ? "0" : var__main_lowertablename2, cul), 1));
                            if (LCompareEqual(var__main_onechar, @"\")) {
                                var__main_onechar = @"-";
                            }
                            if (LCompareEqual(var__main_onechar, @"/")) {
                                var__main_onechar = @"-";
                            }
                            if (LCompareEqual(var__main_onechar, @"'")) {
                                var__main_onechar = @" ";
                            }
                            var__main_lowertablename = var__main_lowertablename + var__main_onechar;
                            var__main_lowertablename2 = (Double.Parse(var__main_lowertablename2 == "" ? "0" : var__main_lowertablename2, cul) + 1).ToString(cul);
                        }
                        // lowertablename2 was the character counter. From here on it holds the
                        // cleaned name, which is used for the page file and the link target.
                        var__main_lowertablename2 = var__main_lowertablename;
                        // A real spell name adds a link and a page. The end-of-file marker only
                        // closes the table's list, and only once, because of the flag.
                        if (!LCompareEqual(var__main_celementfilename, @"@eof@")) {
                            // The label shows the table and spell being exported as a progress
                            // indicator. It is cleared once the export finishes.
                            __main_label23.Text = __main_combospelltable.Items[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString() + " " + var__main_celementfilename;
                            ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"<li><a href=" + ((char)(34)).ToString(cul) + var__main_lowertablename2 + @".htm" + ((char)(34)).ToString(cul) + @">" + var__main_celementfilename + @"</a>");
                            // The page is named after the cleaned name, while the source file
                            // below uses the raw name. This lets a name containing a slash still
                            // produce a valid page file.
                            htStreams.Add("_main_wsp3", new Dbasic.CStreamWriter(Path.Combine(this.b4pdir, @"SpellWeb\" + var__main_lowertablename2 + @".htm"), false, System.Text.Encoding.UTF8));
                            // Spell text files sit in a spells subfolder of b4pdir and are named
                            // after the spell with the ".gcl" extension.
                            var__main_spellfilename = @"spells\" + var__main_celementfilename + @".gcl";
                            // For a missing spell file, a warning is written into the contents
                            // page after the link. The page writer is closed, so that page file
                            // exists but stays empty.
                            if (!File.Exists(Path.Combine(this.b4pdir, var__main_spellfilename))) {
                                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@" Spell file for " + var__main_spellfilename + @" is missing or misnamed!");
                                // The wsl1 reader is only opened in the else branch. This check
                                // lets the same cleanup run no matter which branch came first.
                                if ((htStreams.Contains(@"_main_wsl1"))) {
                                    ((Dbasic.IStream)(htStreams["_main_wsl1"])).Close();
                                    htStreams.Remove(@"_main_wsl1");
                                    System.GC.Collect();
                                }
                                if ((htStreams.Contains(@"_main_wsp3"))) {
                                    ((Dbasic.IStream)(htStreams["_main_wsp3"])).Close();
                                    htStreams.Remove(@"_main_wsp3");
                                    System.GC.Collect();
                                }
                            }
                            else {
                                ((StreamWriter)(htStreams["_main_wsp3"])).WriteLine(@"<h3>" + var__main_celementfilename + @"</h3>");
                                // The spell file is read as ASCII, unlike the .gcs list, which is
                                // read as UTF-8.
                                htStreams.Add("_main_wsl1", new Dbasic.CStreamReader(Path.Combine(this.b4pdir, var__main_spellfilename), System.Text.Encoding.ASCII));
                                // The first two lines of the spell file are read and discarded.
                                // Only the third line onward reaches the page.
                                var__main_spellfilename2 = ((StreamReader)(htStreams["_main_wsl1"])).ReadLine();
                                // tline is a field of the class, not a local variable, so its last
                                // value, "@eof@", stays visible after the export.
                                var__main_tline = var__main_spellfilename2 == null ? "@eof@" : var__main_spellfilename2;
                                var__main_spellfilename2 = ((StreamReader)(htStreams["_main_wsl1"])).ReadLine();
                                var__main_tline = var__main_spellfilename2 == null ? "@eof@" : var__main_spellfilename2;
                                // The loop copies every non-empty line to the page with a trailing
                                // <br>, so each source line shows as its own line in the browser.
                                // Blank lines are dropped, and the loop stops at the end-of-file
                                // marker.
                                do {
                                    var__main_spellfilename2 = ((StreamReader)(htStreams["_main_wsl1"])).ReadLine();
                                    var__main_tline = var__main_spellfilename2 == null ? "@eof@" : var__main_spellfilename2;
                                    if ((!LCompareEqual(var__main_tline, @"") && !LCompareEqual(var__main_tline, @"@eof@"))) {
                                        ((StreamWriter)(htStreams["_main_wsp3"])).WriteLine(var__main_tline + @"<br>");
                                    }
                                }
                                while (!LCompareEqual(var__main_tline, @"@eof@"));
                                // Both the spell reader and the page writer are closed before the
                                // next spell. The next spell adds both keys again.
                                if ((htStreams.Contains(@"_main_wsl1"))) {
                                    ((Dbasic.IStream)(htStreams["_main_wsl1"])).Close();
                                    htStreams.Remove(@"_main_wsl1");
                                    System.GC.Collect();
                                }
                                if ((htStreams.Contains(@"_main_wsp3"))) {
                                    ((Dbasic.IStream)(htStreams["_main_wsp3"])).Close();
                                    htStreams.Remove(@"_main_wsp3");
                                    System.GC.Collect();
                                }
                            }
                        }
                        else if (LCompareEqual(var__main_celementfilename2, "1")) {
                            ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"</ol>");
                            // Clearing the flag keeps further end-of-file reads, up to the
                            // 1000-line limit, from closing the list again.
                            var__main_celementfilename2 = "0";
                        }
                        // The line counter advances on every read, including end-of-file reads, so
                        // each table always takes exactly 1000 passes of this loop.
                        var__main_linecounter = var__main_linecounter + 1;
                        var__main_i = var__main_linecounter.ToString(cul);
                    }
                    if ((htStreams.Contains(@"_main_wsc2"))) {
                        ((Dbasic.IStream)(htStreams["_main_wsc2"])).Close();
                        htStreams.Remove(@"_main_wsc2");
                        System.GC.Collect();
                    }
                    var__main_tablecounter = var__main_tablecounter + 1;
                    var__main_k = var__main_tablecounter.ToString(cul);
                }
                ((StreamWriter)(htStreams["_main_wsc1"])).WriteLine(@"</body></html>");
                ((StreamWriter)(htStreams["_main_wsc0"])).WriteLine(@"</body></html>");
                // The two top-level files are closed only after their closing tags have been
                // written, so both pages end with complete markup.
                if ((htStreams.Contains(@"_main_wsc0"))) {
                    ((Dbasic.IStream)(htStreams["_main_wsc0"])).Close();
                    htStreams.Remove(@"_main_wsc0");
                    System.GC.Collect();
                }
                if ((htStreams.Contains(@"_main_wsc1"))) {
                    ((Dbasic.IStream)(htStreams["_main_wsc1"])).Close();
                    htStreams.Remove(@"_main_wsc1");
                    System.GC.Collect();
                }
                // The cursor is reset and the progress label cleared before the completion message
                // is shown.
                Cursor.Current = Cursors.Default;
                __main_label23.Text = @"";
                ((int)MessageBox.Show("Complete spellbook exported to HTM", @"", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)).ToString(cul);
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                // Every stream the export may hold is closed, so the next export can open its keys
                // again.
                foreach (string var__main_key in new string[] {@"_main_wsc0", @"_main_wsc1", @"_main_wsc2", @"_main_wsp3", @"_main_wsl1"}) {
                    if ((htStreams.Contains(var__main_key))) {
                        ((Dbasic.IStream)(htStreams[var__main_key])).Close();
                        htStreams.Remove(var__main_key);
                    }
                }
                ShowError(var___main_errormessage, "_main_menuexportspells_click");
                return "";
            }
        }

        /// <summary>
        /// Forwards to the menu handler with the same name, so the button and the menu item behave
        /// the same. An error is reported under the button's name.
        /// </summary>
        private string __main_buttonmenuwnew_click() {
            try {
                __main_menuwnew_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonmenuwnew_click");
                return "";
            }
        }

        /// <summary>
        /// The same pattern as the button above: it only calls the stats menu handler.
        /// </summary>
        private string __main_buttonmenustats_click() {
            try {
                __main_menustats_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonmenustats_click");
                return "";
            }
        }

        private string __main_buttonmenuarmour_click() {
            try {
                __main_menuarmour_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonmenuarmour_click");
                return "";
            }
        }

        private string __main_buttonmenuskills_click() {
            try {
                __main_menuskills_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonmenuskills_click");
                return "";
            }
        }

        /// <summary>
        /// Forwards to the spells menu handler.
        /// </summary>
        private string __main_buttonmenuspells_click() {
            try {
                __main_menuspells_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonmenuspells_click");
                return "";
            }
        }

        private string __main_buttonmenunotes_click() {
            try {
                __main_menunotes_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonmenunotes_click");
                return "";
            }
        }

        /// <summary>
        /// Slot buttons c1 to c8 each call the menu handler of their own slot.
        /// </summary>
        private string __main_buttonc1_click() {
            try {
                __main_menuc1_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc1_click");
                return "";
            }
        }

        private string __main_buttonc2_click() {
            try {
                __main_menuc2_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc2_click");
                return "";
            }
        }

        private string __main_buttonc3_click() {
            try {
                __main_menuc3_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc3_click");
                return "";
            }
        }

        private string __main_buttonc4_click() {
            try {
                __main_menuc4_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc4_click");
                return "";
            }
        }

        /// <summary>
        /// Forwards to the rtf menu handler.
        /// </summary>
        private string __main_buttonrtf_click() {
            try {
                __main_menurtf_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonrtf_click");
                return "";
            }
        }

        private string __main_buttonexpspell_click() {
            try {
                __main_menuexpspell_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonexpspell_click");
                return "";
            }
        }

        /// <summary>
        /// Forwards to the reset menu handler.
        /// </summary>
        private string __main_buttonreset_click() {
            try {
                __main_menureset_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonreset_click");
                return "";
            }
        }

        /// <summary>
        /// Sorts the entries of the listboxspellsh list box. It copies their text into the shared
        /// ArrayList stored in htControls under "__main_arraylist1", sorts that list with the
        /// comparer returned by Other.GetComparar(0), then clears the list box and refills it in
        /// the new order.
        /// </summary>
        private string __main_sortspells() {
            string var__main_k = "";
            double var__main_lastitem, var__main_lastsorted;
        
            try {
                ((ArrayList)(htControls[@"__main_arraylist1"])).Clear();
                var__main_k = "0";
                // For an empty list box, lastitem is -1, both loops are skipped, and the list box
                // stays empty.
                var__main_lastitem = __main_listboxspellsh.Items.Count - 1;
                while ((Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) <= var__main_lastitem)) {
                    ((ArrayList)(htControls[@"__main_arraylist1"])).Add(__main_listboxspellsh.Items[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString());
                    var__main_k = (Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) + 1).ToString(cul);
                }
                ((ArrayList)(htControls[@"__main_arraylist1"])).Sort(this.Other.GetComparar(0));
                // The box is cleared only after the copy has been sorted, so all its items are
                // kept, now in sorted order.
                __main_listboxspellsh.Items.Clear();
                var__main_k = "0";
                var__main_lastsorted = ((ArrayList)(htControls[@"__main_arraylist1"])).Count - 1;
                while ((Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) <= var__main_lastsorted)) {
                    __main_listboxspellsh.Items.Add(((ArrayList)(htControls[@"__main_arraylist1"]))[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString());
                    var__main_k = (Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) + 1).ToString(cul);
                }
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_sortspells");
                return "";
            }
        }

        /// <summary>
        /// Does the same as the spell sort, but for listskillsh. It reuses the same ArrayList,
        /// which is cleared first so items left over from the other sort cannot mix in.
        /// </summary>
        private string __main_sortskills() {
            string var__main_k = "";
            double var__main_lastitem, var__main_lastsorted;
        
            try {
                ((ArrayList)(htControls[@"__main_arraylist1"])).Clear();
                var__main_k = "0";
                var__main_lastitem = __main_listskillsh.Items.Count - 1;
                while ((Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) <= var__main_lastitem)) {
                    ((ArrayList)(htControls[@"__main_arraylist1"])).Add(__main_listskillsh.Items[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString());
                    var__main_k = (Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) + 1).ToString(cul);
                }
                ((ArrayList)(htControls[@"__main_arraylist1"])).Sort(this.Other.GetComparar(0));
                __main_listskillsh.Items.Clear();
                var__main_k = "0";
                var__main_lastsorted = ((ArrayList)(htControls[@"__main_arraylist1"])).Count - 1;
                while ((Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) <= var__main_lastsorted)) {
                    __main_listskillsh.Items.Add(((ArrayList)(htControls[@"__main_arraylist1"]))[(int)Double.Parse(var__main_k == "" ? "0" : var__main_k, cul)].ToString());
                    var__main_k = (Double.Parse(var__main_k == "" ? "0" : var__main_k, cul) + 1).ToString(cul);
                }
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_sortskills");
                return "";
            }
        }

        /// <summary>
        /// Forwards to the menu handler for slot 5.
        /// </summary>
        private string __main_buttonc5_click() {
            try {
                __main_menuc5_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc5_click");
                return "";
            }
        }

        private string __main_buttonc6_click() {
            try {
                __main_menuc6_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc6_click");
                return "";
            }
        }

        private string __main_buttonc7_click() {
            try {
                __main_menuc7_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc7_click");
                return "";
            }
        }

        private string __main_buttonc8_click() {
            try {
                __main_menuc8_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonc8_click");
                return "";
            }
        }

        /// <summary>
        /// Switches to slot 5. It saves first, then leaves only c5 checked among c1 to c8, then
        /// loads. The save runs before the check marks change and the load runs after, so each one
        /// sees the marks as they are at that moment.
        /// </summary>
        private string __main_menuc5_click() {
            try {
                __main_buttonsave_click();
                __main_menuc1.Checked = false;
                __main_menuc2.Checked = false;
                __main_menuc3.Checked = false;
                __main_menuc4.Checked = false;
                __main_menuc5.Checked = true;
                __main_menuc6.Checked = false;
                __main_menuc7.Checked = false;
                __main_menuc8.Checked = false;
                __main_buttonload_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_menuc5_click");
                return "";
            }
        }

        /// <summary>
        /// Does the same as slot 5 but checks c6. Only the index of the true mark differs between
        /// the c5 to c8 handlers.
        /// </summary>
        private string __main_menuc6_click() {
            try {
                __main_buttonsave_click();
                __main_menuc1.Checked = false;
                __main_menuc2.Checked = false;
                __main_menuc3.Checked = false;
                __main_menuc4.Checked = false;
                __main_menuc5.Checked = false;
                __main_menuc6.Checked = true;
                __main_menuc7.Checked = false;
                __main_menuc8.Checked = false;
                __main_buttonload_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_menuc6_click");
                return "";
            }
        }

        /// <summary>
        /// Does the same switch for slot 7.
        /// </summary>
        private string __main_menuc7_click() {
            try {
                __main_buttonsave_click();
                __main_menuc1.Checked = false;
                __main_menuc2.Checked = false;
                __main_menuc3.Checked = false;
                __main_menuc4.Checked = false;
                __main_menuc5.Checked = false;
                __main_menuc6.Checked = false;
                __main_menuc7.Checked = true;
                __main_menuc8.Checked = false;
                __main_buttonload_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_menuc7_click");
                return "";
            }
        }

        /// <summary>
        /// Does the same switch for slot 8.
        /// </summary>
        private string __main_menuc8_click() {
            try {
                __main_buttonsave_click();
                __main_menuc1.Checked = false;
                __main_menuc2.Checked = false;
                __main_menuc3.Checked = false;
                __main_menuc4.Checked = false;
                __main_menuc5.Checked = false;
                __main_menuc6.Checked = false;
                __main_menuc7.Checked = false;
                __main_menuc8.Checked = true;
                __main_buttonload_click();
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_menuc8_click");
                return "";
            }
        }

        /// <summary>
        /// Writes a list of spells that have no .gcl file to temp.txt in b4pdir, replacing any
        /// earlier list. It selects each spell table in turn and reads listboxspellsa after each
        /// selection, so the list reflects whatever that selection loads.
        /// </summary>
        private string __main_testspells_click() {
            string var__main_i = "";
            string var__main_s = "";
            string var__main_onechar = "";
            string var__main_spellname = "";
            double var__main_lasttable, var__main_lastspell;
        
            try {
                htStreams.Add("_main_q1", new Dbasic.CStreamWriter(Path.Combine(this.b4pdir, @"temp.txt"), false, System.Text.Encoding.UTF8));
                var__main_i = "0";
                var__main_lasttable = __main_combospelltable.Items.Count - 1;
                while ((Double.Parse(var__main_i == "" ? "0" : var__main_i, cul) <= var__main_lasttable)) {
                    // Setting SelectedIndex through code fires the combo box's selection change
                    // handlers, the same as a user choice would.
                    __main_combospelltable.SelectedIndex = (int)Double.Parse(var__main_i == "" ? "0" : var__main_i, cul);
                    var__main_s = "0";
                    // The item count is read after the table has been selected, so each table uses
                    // the length of its own list.
                    var__main_lastspell = __main_listboxspellsa.Items.Count - 1;
                    while ((Double.Parse(var__main_s == "" ? "0" : var__main_s, cul) <= var__main_lastspell)) {
                        __main_listboxspellsa.SelectedIndex = (int)Double.Parse(var__main_s == "" ? "0" : var__main_s, cul);
                        var__main_spellname = __main_listboxspellsa.Items[__main_listboxspellsa.SelectedIndex].ToString();
                        // The name is cut off before the first "(" in the item text. For "Bless
                        // (1)" the parenthesis is at 6, the length used is 5, and the result is
                        // "Bless", without the space.
                        var__main_onechar = (Double.Parse(var__main_spellname.IndexOf("(", 0).ToString(cul), cul)).ToString(cul);
                        var__main_spellname = (this.Other.SubString(var__main_spellname, 0, (int)(Double.Parse(var__main_onechar == "" ? "0" : var__main_onechar, cul) - 1)));
                        var__main_spellname = @"spells\" + var__main_spellname + @".gcl";
                        // The check uses the same spells\<name>.gcl path that the export reads.
                        // Each missing file gets one line, naming the file and the table.
                        if (!File.Exists(Path.Combine(this.b4pdir, var__main_spellname))) {
                            ((StreamWriter)(htStreams["_main_q1"])).WriteLine(@"File " + var__main_spellname + @" not found " + __main_combospelltable.Items[__main_combospelltable.SelectedIndex].ToString());
                        }
                        var__main_s = (Double.Parse(var__main_s == "" ? "0" : var__main_s, cul) + 1).ToString(cul);
                    }
                    var__main_i = (Double.Parse(var__main_i == "" ? "0" : var__main_i, cul) + 1).ToString(cul);
                }
                if ((htStreams.Contains(@"_main_q1"))) {
                    ((Dbasic.IStream)(htStreams["_main_q1"])).Close();
                    htStreams.Remove(@"_main_q1");
                    System.GC.Collect();
                }
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                // The temp.txt writer is closed on failure as well, so the next run can add the
                // _main_q1 key again.
                if ((htStreams.Contains(@"_main_q1"))) {
                    ((Dbasic.IStream)(htStreams["_main_q1"])).Close();
                    htStreams.Remove(@"_main_q1");
                }
                ShowError(var___main_errormessage, "_main_testspells_click");
                return "";
            }
        }

        /// <summary>
        /// Takes the pressed key but does nothing with it, and always returns an empty string.
        /// </summary>
        private string __main_textboxrace_keypress(string var__main_key) {
            try {
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_textboxrace_keypress");
                return "";
            }
        }

        /// <summary>
        /// Rolls the seven attribute combos in a fixed order: str, int, wis, con, dex, cha, mag.
        /// For each one, rollme runs twice, and the higher of the two results picks the entry.
        /// </summary>
        private string __main_buttonroll_click() {
            string var__main_qlast = "";
        
            try {
                // rollme leaves its result in the field rolledme. The first result is copied to
                // qlast before the second call overwrites rolledme.
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                // Each attribute list starts at the value 3, so the index is the value minus 3.
                // For example, rolls of 7 and 11 keep 11, which is index 8. A result outside the
                // list makes SelectedIndex throw, and the attributes after it stay as they were.
                __main_combostr.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                // The same two-roll step for int. Only the combo box that receives the index
                // changes.
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                __main_comboint.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                __main_combowis.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                __main_combocon.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                __main_combodex.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                __main_combocha.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                __main_rollme();
                var__main_qlast = var__main_rolledme;
                __main_rollme();
                var__main_rolledme = Math.Max(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul), Double.Parse(var__main_qlast == "" ? "0" : var__main_qlast, cul)).ToString(cul);
                // mag is set last. An exception from any earlier attribute stops the method before
                // this line runs.
                __main_combomag.SelectedIndex = (int)(Double.Parse(var__main_rolledme == "" ? "0" : var__main_rolledme, cul) - 3);
                return "";
            }
            catch (System.Exception var___main_errormessage) {
                ShowError(var___main_errormessage, "_main_buttonroll_click");
                return "";
            }
        }
    }
}
