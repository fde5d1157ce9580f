/*
 * Builds the spell-slot text shown in __main_labelspellslevel for the current character. The
 * method picks a data file in b4pdir by class and reads forward to the line whose number equals
 * var__main_level. It splits that line on '|' into var__main_spellslevel, appends ability-score
 * bonuses to fields 1 to 4, then writes the first seven or nine fields into the label. The file is
 * registered in htStreams under the key "_main_d1" only while it is read, and is closed on both
 * the normal and the error path.
 */
using System;
using System.IO;
using System.Text;

namespace Dbasic{
public partial class b4p
{
/// <summary>
/// Always returns an empty string. Its real output is the label text and the var__main_spellslevel
/// array, and any parse, file or index error goes to ShowError instead of being thrown.
/// </summary>
private string __main_dispspellslevel()
{
// Double loop counter, cast to int when used as an array index and printed as the level number in
// the label.
double _main_i;
// Shared upper bound: first the number of lines to read, then the number of spell levels to show.
double limit;
// Number of spell levels to display, kept as text: "9" for the intelligence classes, "7" for the
// wisdom classes. The default case returns before it is read.
string _main_char = "";
// Holds the most recently read line; after the read loop it is line number var__main_level of the
// file.
string _main_ligne = "";
// Ability score that selects the bonus row, after capping.
string _main_spelllevelitem = "";
try
{
// Class names are matched exactly and case-sensitively; Priest and Druid fall into one case and
// share one file.
switch (var__main_class) {
case "Sorcerer": {
// The reader is stored in htStreams so the catch block can find and close it if anything below
// throws.
htStreams.Add("_main_d1", new CStreamReader(Path.Combine(b4pdir, "sorcspells.gcd"), Encoding.UTF8));
// An empty level counts as 0, and a non-numeric level makes double.Parse throw into the catch. A
// fractional level such as 2.5 reads two lines, because the loop runs while the counter is at most
// the limit.
limit = var__main_level == "" ? 0d : double.Parse(var__main_level, cul);
for (_main_i = 1; _main_i <= limit; _main_i++) {
_main_ligne = ((StreamReader)htStreams["_main_d1"]).ReadLine() ?? "@eof@";
}
// Closing and removing the entry frees the key for the next call's Add; GC.Collect then requests a
// collection.
if (htStreams.Contains("_main_d1")) {
((IStream)htStreams["_main_d1"]).Close();
htStreams.Remove("_main_d1");
GC.Collect();
}
// Field 0 is never displayed; fields 1 onward hold the per-level entries. With level 0 nothing is
// read and the split yields one empty field, and "@eof@" also splits into one field, so indexing
// field 1 below throws and control goes to the catch.
var__main_spellslevel = _main_ligne.Split("|".ToCharArray());
_main_char = "9";
_main_spelllevelitem = var__main_intelligence;
// Scores above 22 are clamped to "22" so the top bonus row applies. The switch below compares
// text, not numbers, so only the exact strings "14" to "22" match; lower scores and forms such as
// "17.0" get no bonus.
if ((_main_spelllevelitem == "" ? 0d : double.Parse(_main_spelllevelitem, cul)) > 22) {
_main_spelllevelitem = "22";}
// Each row appends bonus text to fields 1 to 4 rather than adding numbers. Example: intelligence
// 17 turns fields "2", "1", "-", "-" into "2+3", "1+2", "-+1", "-+1", and the last two still begin
// with a dash and stay hidden in the label.
switch (_main_spelllevelitem) {
case "14": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
// Appending an empty string leaves a field unchanged, so at a score of 14 only field 1 gains a
// bonus.
var__main_spellslevel[2] = var__main_spellslevel[2] + "";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "15": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "16": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+2";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "17": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+2";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "18": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+2";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "19": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+2";
break; }
case "20": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
case "21": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
case "22": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+4";
break; }
}
break; }
// Battlemage repeats the Sorcerer steps with its own file; the intelligence cap of 22 and the
// bonus table are identical.
case "Battlemage": {
htStreams.Add("_main_d1", new CStreamReader(Path.Combine(b4pdir, "battlemagespells.gcd"), Encoding.UTF8));
limit = var__main_level == "" ? 0d : double.Parse(var__main_level, cul);
for (_main_i = 1; _main_i <= limit; _main_i++) {
_main_ligne = ((StreamReader)htStreams["_main_d1"]).ReadLine() ?? "@eof@";
}
if (htStreams.Contains("_main_d1")) {
((IStream)htStreams["_main_d1"]).Close();
htStreams.Remove("_main_d1");
GC.Collect();
}
var__main_spellslevel = _main_ligne.Split("|".ToCharArray());
_main_char = "9";
_main_spelllevelitem = var__main_intelligence;
if ((_main_spelllevelitem == "" ? 0d : double.Parse(_main_spelllevelitem, cul)) > 22) {
_main_spelllevelitem = "22";}
switch (_main_spelllevelitem) {
case "14": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "15": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "16": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+2";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "17": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+2";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "18": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+2";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "19": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+2";
break; }
case "20": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
case "21": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
case "22": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+4";
break; }
}
break; }
// Priest and Druid read the same file, show seven levels and take their bonus from wisdom instead
// of intelligence.
case "Priest":
case "Druid": {
htStreams.Add("_main_d1", new CStreamReader(Path.Combine(b4pdir, "priestspells.gcd"), Encoding.UTF8));
limit = var__main_level == "" ? 0d : double.Parse(var__main_level, cul);
for (_main_i = 1; _main_i <= limit; _main_i++) {
_main_ligne = ((StreamReader)htStreams["_main_d1"]).ReadLine() ?? "@eof@";
}
if (htStreams.Contains("_main_d1")) {
((IStream)htStreams["_main_d1"]).Close();
htStreams.Remove("_main_d1");
GC.Collect();
}
var__main_spellslevel = _main_ligne.Split("|".ToCharArray());
_main_char = "7";
_main_spelllevelitem = var__main_wisdom;
// Wisdom is capped at 20, so this table stops at row "20", where field 4 gets +3 rather than the
// +4 of the intelligence table's top row.
if ((_main_spelllevelitem == "" ? 0d : double.Parse(_main_spelllevelitem, cul)) > 20) {
_main_spelllevelitem = "20";}
switch (_main_spelllevelitem) {
case "14": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "15": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
// In the wisdom table, rows 16, 17, 19 and 20 give more than the intelligence rows of the same
// score; for example 16 adds +2 to field 2 instead of +1.
case "16": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+2";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+2";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "17": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "18": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+2";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "19": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+2";
break; }
case "20": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
}
break; }
// Paladin reads its own file but uses the same seven levels, wisdom cap and wisdom table as
// Priest.
case "Paladin": {
htStreams.Add("_main_d1", new CStreamReader(Path.Combine(b4pdir, "paladinspells.gcd"), Encoding.UTF8));
limit = var__main_level == "" ? 0d : double.Parse(var__main_level, cul);
for (_main_i = 1; _main_i <= limit; _main_i++) {
_main_ligne = ((StreamReader)htStreams["_main_d1"]).ReadLine() ?? "@eof@";
}
if (htStreams.Contains("_main_d1")) {
((IStream)htStreams["_main_d1"]).Close();
htStreams.Remove("_main_d1");
GC.Collect();
}
var__main_spellslevel = _main_ligne.Split("|".ToCharArray());
_main_char = "7";
_main_spelllevelitem = var__main_wisdom;
if ((_main_spelllevelitem == "" ? 0d : double.Parse(_main_spelllevelitem, cul)) > 20) {
_main_spelllevelitem = "20";}
switch (_main_spelllevelitem) {
case "14": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "15": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "16": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+2";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+2";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "17": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "18": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+2";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "19": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+2";
break; }
case "20": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
}
break; }
// Ranger follows the Paladin steps with rangerspells.gcd.
case "Ranger": {
htStreams.Add("_main_d1", new CStreamReader(Path.Combine(b4pdir, "rangerspells.gcd"), Encoding.UTF8));
limit = var__main_level == "" ? 0d : double.Parse(var__main_level, cul);
for (_main_i = 1; _main_i <= limit; _main_i++) {
_main_ligne = ((StreamReader)htStreams["_main_d1"]).ReadLine() ?? "@eof@";
}
if (htStreams.Contains("_main_d1")) {
((IStream)htStreams["_main_d1"]).Close();
htStreams.Remove("_main_d1");
GC.Collect();
}
var__main_spellslevel = _main_ligne.Split("|".ToCharArray());
_main_char = "7";
_main_spelllevelitem = var__main_wisdom;
if ((_main_spelllevelitem == "" ? 0d : double.Parse(_main_spelllevelitem, cul)) > 20) {
_main_spelllevelitem = "20";}
switch (_main_spelllevelitem) {
case "14": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "15": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+1";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+1";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "16": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+2";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+2";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
break; }
case "17": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+1";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "18": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+3";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+3";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+2";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+1";
break; }
case "19": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+3";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+2";
break; }
case "20": {
var__main_spellslevel[1] = var__main_spellslevel[1] + "+4";
var__main_spellslevel[2] = var__main_spellslevel[2] + "+4";
var__main_spellslevel[3] = var__main_spellslevel[3] + "+4";
var__main_spellslevel[4] = var__main_spellslevel[4] + "+3";
break; }
}
break; }
// Any other class returns before the display loop and leaves the label as it was. The empty
// appends change nothing, but they still index fields 1 to 4 of whatever array an earlier call
// left in var__main_spellslevel.
default: {
var__main_spellslevel[1] = var__main_spellslevel[1] + "";
var__main_spellslevel[2] = var__main_spellslevel[2] + "";
var__main_spellslevel[3] = var__main_spellslevel[3] + "";
var__main_spellslevel[4] = var__main_spellslevel[4] + "";
return "";
 }
}
// The label is rebuilt from its prefix on every call, so text from an earlier class or level does
// not carry over.
__main_labelspellslevel.Text = "Spells:";
// Runs over levels 1 to 7 or 1 to 9. Every field index up to that count must exist in the split
// line, or indexing throws and the catch reports it.
limit = _main_char == "" ? 0d : double.Parse(_main_char, cul);
for (_main_i = 1; _main_i <= limit; _main_i++) {
// Fields for which Other.SubString(field, 0, 1) gives "-" are left out, so a level with no slots
// prints nothing. Example: fields "4+1", "2", "-" for levels 1 to 3 give "Spells: L1: 4+1 L2: 2".
if (this.Other.SubString(var__main_spellslevel[(int) _main_i] ?? "", 0, 1) != "-") {
__main_labelspellslevel.Text = __main_labelspellslevel.Text + " L" + _main_i.ToString(cul) + ": " + (var__main_spellslevel[(int) _main_i] ?? "");}
}
return "";
}
catch (Exception ex)
{
// An exception can come after the reader was registered but before the normal close, so the catch
// closes and removes it here as well. Unlike the normal path, it does not call GC.Collect.
if (htStreams.Contains("_main_d1")) {
((IStream)htStreams["_main_d1"]).Close();
htStreams.Remove("_main_d1");
}
// ShowError receives the exception and this method's name. If the failure happened inside the
// display loop, the label keeps whatever text was built up to that point.
ShowError(ex, "_main_dispspellslevel");
return "";
}
}

}
}
