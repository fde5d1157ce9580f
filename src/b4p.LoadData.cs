/*
 * Loads the program's lookup tables and character slots from data files in b4pdir. Three
 * fixed-size grid files are read one line at a time into two-index tables, with "@eof@" filling
 * any cell past the end of the file. A skills file is read as name and second-value pairs into a
 * table and a list box, and the pair count is kept in the table's [0,0] cell. The first line of
 * each existing character file becomes that slot's menu and button text, and the slot number saved
 * in LastChar.gcx picks the checked menu entry. Each file is opened under a key in htStreams,
 * read, then closed and removed before the next one is opened.
 */
using System;
using System.IO;
using System.Text;

namespace Dbasic {
	public partial class b4p {

		#region Subs
        /// <summary>
        /// Does the whole load in one pass and returns an empty string whether it succeeds or
        /// fails; all steps share one try block, so a failure skips every later file.
        /// </summary>
        private string __main_loaddata() {
            try {
                //Load the attack exp
                htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "attexp.gcd"), Encoding.UTF8));
                // The grid spans rows 3 to 25 and columns 0 to 15, so 23 × 16 = 368 lines are
                // read; rows 0 to 2 of var__main_attexp are not written here.
                int row = 3;
                int lastRow = 25;
                while (row <= lastRow) {
                    int column = 0;
                    int lastColumn = 15;
                    while (column <= lastColumn) {
                        string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                        // Past the end of the file ReadLine keeps giving null, so a short file
                        // fills all remaining cells with the "@eof@" marker instead of leaving
                        // them null; lines after the 368th are never read.
                        var__main_attexp[row, column] = line == null ? "@eof@" : line;
                        column++;
                    }
                    row++;
                }
                // Closing the reader and removing its key lets the next file be opened under the
                // same "_main_c1" key.
                if (htStreams.Contains("_main_c1")) {
                    ((IStream)htStreams["_main_c1"]).Close();
                    htStreams.Remove("_main_c1");
                    GC.Collect();
                }

                // Load the System resources
                htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "Sys-Res.gcd"), Encoding.UTF8));
                // Only columns 1 and 2 of rows 11 to 25 are filled, 15 × 2 = 30 lines, two file
                // lines per row; the sixth line (index 5) lands at row 13, column 2. Column 0 and
                // rows below 11 are not written.
                row = 11;
                lastRow = 25;
                while (row <= lastRow) {
                    int column = 1;
                    int lastColumn = 2;
                    while (column <= lastColumn) {
                        string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                        var__main_sysres[row, column] = line == null ? "@eof@" : line;
                        column++;
                    }
                    row++;
                }
                if (htStreams.Contains("_main_c1")) {
                    ((IStream)htStreams["_main_c1"]).Close();
                    htStreams.Remove("_main_c1");
                    GC.Collect();
                }

                // Load the thaco table
                htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "thac0s.gcd"), Encoding.UTF8));
                row = 1;
                lastRow = 4;
                while (row <= lastRow) {
                    int column = 0;
                    int lastColumn = 35;
                    while (column <= lastColumn) {
                        string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                        var__main_thaco[row, column] = line == null ? "@eof@" : line;
                        column++;
                    }
                    row++;
                }
                if (htStreams.Contains("_main_c1")) {
                    ((IStream)htStreams["_main_c1"]).Close();
                    htStreams.Remove("_main_c1");
                    GC.Collect();
                }
                // The first line of skills.txt is read only to test whether the file has any
                // content; its text is not stored.
                htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "skills.txt"), Encoding.UTF8));
                string headerLine = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                // An empty file yields "@eof@" here, so the loop below never runs and the skill
                // count stays 0.
                string skillLine = headerLine == null ? "@eof@" : headerLine;
                int skillCount = 0;
                // Clearing the list first keeps a repeat call from adding the same skills twice.
                __main_listskillsa.Items.Clear();
                // Each pass reads two lines, a name into column 1 and a second value into column
                // 2; the end of the file before a name ends the list. The row index starts at 1
                // and grows by one per pass.
                while (!(LCompareEqual(skillLine, "@eof@"))) {
                    string nameLine = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    skillLine = nameLine == null ? "@eof@" : nameLine;
                    // Leaving the loop before the count is raised means a file that ends after a
                    // complete pair leaves skillCount equal to the number of pairs.
                    if (LCompareEqual(skillLine, "@eof@")) {
                        break;
                    }
                    skillCount++;
                    var__main_skills[skillCount, 1] = skillLine;
                    // When the file ends right after a name, that name is still counted and listed
                    // with "@eof@" in column 2, and the loop test then stops. Example: a header
                    // line and then "Climb" gives count 1, [1,1] "Climb", [1,2] "@eof@".
                    string formulaLine = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    skillLine = formulaLine == null ? "@eof@" : formulaLine;
                    var__main_skills[skillCount, 2] = skillLine;
                    // Names are added in file order, so list item i matches table row i + 1.
                    __main_listskillsa.Items.Add(var__main_skills[skillCount, 1] ?? "");
                }
                if (htStreams.Contains("_main_c1")) {
                    ((IStream)htStreams["_main_c1"]).Close();
                    htStreams.Remove("_main_c1");
                    GC.Collect();
                }
                // The count is stored as text formatted with cul. Rows past the count are not
                // cleared here and may keep values from an earlier, longer load, so readers should
                // stop at this count. Example: a header, "Climb", "x", "Swim", "y" stores "2",
                // with the pairs in rows 1 and 2.
                var__main_skills[0, 0] = skillCount.ToString(cul);
                // When a character file is missing, its menu entry and button keep the text they
                // already had.
                if (File.Exists(Path.Combine(b4pdir, "characters\\char1.gcc"))) {
                    // Only the first line is read, and the reader is closed before the controls
                    // are changed.
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char1.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    // An empty character file gives the slot the text "@eof@" on both its menu
                    // entry and its button.
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc1.Text = characterName;
                    __main_buttonc1.Text = characterName;
                }
                // Slots 2 to 8 repeat the same steps, each with its own file, menu entry and
                // button; each file is tested on its own, so a missing file in one slot leaves the
                // others unaffected.
                if (File.Exists(Path.Combine(b4pdir, "characters\\char2.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char2.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc2.Text = characterName;
                    __main_buttonc2.Text = characterName;
                }
                if (File.Exists(Path.Combine(b4pdir, "characters\\char3.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char3.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc3.Text = characterName;
                    __main_buttonc3.Text = characterName;
                }
                if (File.Exists(Path.Combine(b4pdir, "characters\\char4.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char4.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc4.Text = characterName;
                    __main_buttonc4.Text = characterName;
                }
                if (File.Exists(Path.Combine(b4pdir, "characters\\char5.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char5.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc5.Text = characterName;
                    __main_buttonc5.Text = characterName;
                }
                if (File.Exists(Path.Combine(b4pdir, "characters\\char6.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char6.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc6.Text = characterName;
                    __main_buttonc6.Text = characterName;
                }
                if (File.Exists(Path.Combine(b4pdir, "characters\\char7.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char7.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc7.Text = characterName;
                    __main_buttonc7.Text = characterName;
                }
                if (File.Exists(Path.Combine(b4pdir, "characters\\char8.gcc"))) {
                    htStreams.Add("_main_c1", new CStreamReader(Path.Combine(b4pdir, "characters\\char8.gcc"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_c1"]).ReadLine();
                    string characterName = line == null ? "@eof@" : line;
                    if (htStreams.Contains("_main_c1")) {
                        ((IStream)htStreams["_main_c1"]).Close();
                        htStreams.Remove("_main_c1");
                        GC.Collect();
                    }
                    __main_menuc8.Text = characterName;
                    __main_buttonc8.Text = characterName;
                }
                // With no LastChar.gcx, the menu check marks keep the state they already had.
                if (!File.Exists(Path.Combine(b4pdir, "LastChar.gcx"))) {
                } else {
                    // This reader uses its own key, "_main_q1", and is closed the same way once
                    // the slot number has been read.
                    htStreams.Add("_main_q1", new CStreamReader(Path.Combine(b4pdir, "LastChar.gcx"), Encoding.UTF8));
                    string line = ((StreamReader)htStreams["_main_q1"]).ReadLine();
                    string slotText = line == null ? "@eof@" : line;
                    // slotMatched records whether the line named one of the eight slots.
                    bool slotMatched = false;
                    string slot = slotText;
                    while (true) {
                        // Each of "1" to "8" checks that one menu entry and unchecks the other
                        // seven, so at most one character is marked. Any other text, such as
                        // "@eof@" from an empty file or a number with spaces around it, changes no
                        // check mark.
                        switch (slot) {
                            case "1":
                                __main_menuc1.Checked = true;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "2":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = true;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "3":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = true;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "4":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = true;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "5":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = true;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "6":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = true;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "7":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = true;
                                __main_menuc8.Checked = false;
                                slotMatched = true;
                                break;
                            case "8":
                                __main_menuc1.Checked = false;
                                __main_menuc2.Checked = false;
                                __main_menuc3.Checked = false;
                                __main_menuc4.Checked = false;
                                __main_menuc5.Checked = false;
                                __main_menuc6.Checked = false;
                                __main_menuc7.Checked = false;
                                __main_menuc8.Checked = true;
                                slotMatched = true;
                                break;
                        }
                        // The loop ends after its first pass unless the line was empty.
                        if (slotMatched || !(slot.Equals(""))) {
                            break;
                        }
                        // An empty line is replaced by "0", which matches no case and is not
                        // empty, so the second pass leaves the loop with the check marks
                        // unchanged.
                        slot = "0";
                    }
                    if (htStreams.Contains("_main_q1")) {
                        ((IStream)htStreams["_main_q1"]).Close();
                        htStreams.Remove("_main_q1");
                        GC.Collect();
                    }
                }
                // The empty string is the only value returned on success.
                return "";
            }
            catch (Exception e1) {
                // Any exception is passed to ShowError under the name "_main_loaddata", and the
                // caller gets the same empty string as on success.
                ShowError(e1, "_main_loaddata");
                return "";
            }
        }
		#endregion
	}
}
