/*
 * Handles the template and weapon events of a character form; every handler reports exceptions
 * through ShowError and returns an empty string. The template menu reads "Templates.gcd" line by
 * line, splits each line at its first "|" into var__main_tnames, and lists the second part. The
 * weapon table's selection fills an edit panel and stores the row in var__main_windex, which Done
 * then uses to write var__main_weapons before displayweapongrid rebuilds all nine rows.
 */
using System;
using System.Windows.Forms;
using System.IO;
namespace Dbasic
{
public partial class b4p
{
private string __main_buttonoktemplate_click()
{
try
{
__main_formtemplates.close();
// Lets the closing template form process pending window messages before the export starts.
Application.DoEvents();
__main_exportchar();
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_buttonoktemplate_click");
return "";
}
}
private string __main_menurtf_click()
{
var v_xReturn = "";
string st1 = "";
string scat = "";
string scat2 = "";
try
{
// Add throws if "_main_tm1" is already registered; the catch then closes and removes the
// registered stream.
htStreams.Add("_main_tm1", new CStreamReader(Path.Combine(b4pdir, "Templates.gcd"), System.Text.Encoding.ASCII));
var__main_tline = "";
__main_listboxtemplates.Items.Clear();
while (!LCompareEqual(var__main_tline, "@eof@"))
{
v_xReturn = ((System.IO.StreamReader)htStreams["_main_tm1"]).ReadLine();
// ReadLine returns null at end of file, which is mapped to the "@eof@" sentinel that ends the
// loop.
var__main_tline = v_xReturn != null ? v_xReturn : "@eof@";
if (LCompareEqual(var__main_tline, "@eof@"))
{
break;
}
// With "Fighter|Warrior", the "|" is at index 7, so the calls are SubString(0, 7) for column 1 and
// SubString(8, 15 - 7 - 1 = 7) for column 2.
st1 = var__main_tline.IndexOf("|", 0).ToString(cul);
// scat counts lines from 1, so row 0 of var__main_tnames stays unused and list item i matches row
// i + 1.
scat = ((scat == "" ? 0d : double.Parse(scat, cul)) + 1d).ToString(cul);
var__main_tnames[(int)(scat == "" ? 0d : double.Parse(scat, cul)), 1] = Other.SubString(var__main_tline, 0, (int)(st1 == "" ? 0d : double.Parse(st1, cul)));
var__main_tnames[(int)(scat == "" ? 0d : double.Parse(scat, cul)), 2] = Other.SubString(var__main_tline, (int)((st1 == "" ? 0d : double.Parse(st1, cul)) + 1d), (int)(var__main_tline.Length - (st1 == "" ? 0d : double.Parse(st1, cul)) - 1d));
scat2 = var__main_tnames[(int)(scat == "" ? 0d : double.Parse(scat, cul)), 2];
__main_listboxtemplates.Items.Add(scat2 != null ? scat2 : "");
}
if (htStreams.Contains("_main_tm1"))
{
((IStream)htStreams["_main_tm1"]).Close();
htStreams.Remove("_main_tm1");
System.GC.Collect();
}
// An empty file leaves the list box empty, so this assignment throws and reaches the catch.
__main_listboxtemplates.SelectedIndex = 0;
__main_formtemplates.show();
return "";
}
catch (Exception ex)
{
if (htStreams.Contains("_main_tm1"))
{
((IStream)htStreams["_main_tm1"]).Close();
htStreams.Remove("_main_tm1");
}
ShowError(ex, "_main_menurtf_click");
return "";
}
}
private string __main_buttoncalcxp_click()
{
try
{
var__main_xp = __main_textxp.Text;
__main_calculatechar();
__main_menuclassskills_click();
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_buttoncalcxp_click");
return "";
}
}
private string __main_tablewpn_selectionchanged(string var__main_colname, string var__main_row)
{
try
{
__main_panelwpn.Visible = true;
// A blank ID is stored as "0" so the next read yields a number for the combo index.
if (((string)__main_tablewpn.GetCell("ID", (int)(var__main_row == "" ? 0d : double.Parse(var__main_row, cul)), true) == ""))
{
__main_tablewpn.SetCell("ID", (int)(var__main_row == "" ? 0d : double.Parse(var__main_row, cul)), "0");
}
__main_comboboxwpn.SelectedIndex = (int)(double)__main_tablewpn.GetCell("ID", (int)(var__main_row == "" ? 0d : double.Parse(var__main_row, cul)), false);
__main_textboxwpnnote.Text = (string)(__main_tablewpn.GetCell("Note", (int)(var__main_row == "" ? 0d : double.Parse(var__main_row, cul)), true));
// Table row 0 maps to weapons row 1, because displayweapongrid fills rows 1 to 9 in order.
var__main_windex = ((var__main_row == "" ? 0d : double.Parse(var__main_row, cul)) + 1d).ToString(cul);
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_tablewpn_selectionchanged");
return "";
}
}
private string __main_comboboxwpnchoose_selectionchanged(string var__main_index, string var__main_value)
{
try
{
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_comboboxwpnchoose_selectionchanged");
return "";
}
}
private string __main_menuwnew_click()
{
try
{
__main_formweapongrid.show();
__main_displayweapongrid();
__main_panelwpn.Visible = false;
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_menuwnew_click");
return "";
}
}
private string __main_buttonwpncancel_click()
{
try
{
__main_panelwpn.Visible = false;
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_buttonwpncancel_click");
return "";
}
}
private string __main_buttonwpndone_click()
{
try
{
// No selection, or a SMALL, MEDIUM or LARGE entry, falls back to index 0. When the index is -1 the
// first test short-circuits, so Items[-1] is never read.
if (((__main_comboboxwpn.SelectedIndex.ToString(cul)) == (-1d).ToString(cul)) || ((__main_comboboxwpn.Items[__main_comboboxwpn.SelectedIndex]).ToString() == "SMALL") || ((__main_comboboxwpn.Items[__main_comboboxwpn.SelectedIndex]).ToString() == "MEDIUM") || ((__main_comboboxwpn.Items[__main_comboboxwpn.SelectedIndex]).ToString() == "LARGE"))
{
__main_comboboxwpn.SelectedIndex = 0;
}
// Column 1 holds the combo index as text and column 3 holds the note.
var__main_weapons[(int)(var__main_windex == "" ? 0d : double.Parse(var__main_windex, cul)), 1] = __main_comboboxwpn.SelectedIndex.ToString(cul);
var__main_weapons[(int)(var__main_windex == "" ? 0d : double.Parse(var__main_windex, cul)), 3] = __main_textboxwpnnote.Text;
__main_displayweapongrid();
__main_panelwpn.Visible = false;
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_buttonwpndone_click");
return "";
}
}
private string __main_displayweapongrid()
{
var v_xReturn = "";
string sindex = "";
string s2 = "";
double loopTo;
try
{
{
var withBlock = __main_tablewpn.dataTable;
// Clear followed by AcceptChanges leaves the table empty before the nine rows are added again.
withBlock.Clear();
withBlock.AcceptChanges();
}
v_xReturn = Convert.ToString(1, cul);
loopTo = (Convert.ToDouble(9, cul));
// v_ycnt and v_xReturn hold the same counter, 1 through 9; v_xReturn is its text form used as the
// array index.
for (var v_ycnt = Convert.ToDouble(v_xReturn, cul); v_ycnt <= loopTo; v_ycnt++)
{
sindex = var__main_weapons[(int)(v_xReturn == "" ? 0d : double.Parse(v_xReturn, cul)), 1];
// A null or empty weapon entry maps to combo item 0.
var__main_wname = (__main_comboboxwpn.Items[(int)(sindex == null ? 0d : double.Parse(sindex == "" ? "0" : sindex, cul))]).ToString();
var__main_windex = sindex != null ? sindex : "";
// var__main_wresult is reset here and read after weaponcalcgrid as the row's second column.
var__main_wresult = "";
var__main_wgdex = v_xReturn;
var__main_weapons[(int)(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 1] = var__main_windex;
var__main_weapongrid[(int)(var__main_wgdex == "" ? 0d : double.Parse(var__main_wgdex, cul)), 6] = "";
__main_weaponcalcgrid();
// Index and note are read again after weaponcalcgrid, so the row shows the array as it stands
// after that call.
sindex = var__main_weapons[(int)(v_xReturn == "" ? 0d : double.Parse(v_xReturn, cul)), 1];
s2 = var__main_weapons[(int)(v_xReturn == "" ? 0d : double.Parse(v_xReturn, cul)), 3];
// The row columns are the weapon name, the result, the note and the index.
__main_tablewpn.AddRow(new object[] { (__main_comboboxwpn.Items[(int)(sindex == null ? 0d : double.Parse(sindex == "" ? "0" : sindex, cul))]).ToString(), var__main_wresult, s2 != null ? s2 : "", sindex != null ? sindex : "" });
v_xReturn = (v_ycnt + Convert.ToDouble(1, cul)).ToString(cul);
}
return "";
}
catch (Exception ex)
{
ShowError(ex, "_main_displayweapongrid");
return "";
}
}
}
}
