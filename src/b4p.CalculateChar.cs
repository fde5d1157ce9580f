/*
 * Recomputes a character sheet whenever one of the seven ability combo boxes changes: each change
 * handler stores the picked value as a string field and then calls the main recalculation. That
 * routine reads the shared string fields for abilities, race, XP and level, parses them with the
 * shared culture (an empty string counts as 0), and looks values up in the ability, system-shock
 * and XP tables. It writes the results into labels and the stat text box, adding race skills and
 * raising the skill and spell displays along the way. Each method catches any exception, reports
 * it through ShowError with its own name and returns an empty string.
 */
using System;
using System.Windows.Forms;

namespace Dbasic
{
public partial class b4p 
{

/// <summary>
/// Builds every derived value from the current ability fields and returns an empty string. Later
/// steps read fields that earlier steps set, such as level, so the order of the steps matters.
/// </summary>
private string __main_calculatechar()
{

string var_a = "";
string var_b = "";
string var_c = "";
string var_d = "";
string var_e = "";
string var_g = "";
string var_i = "";
string var_m = "";
string var_o = "";
string var_p = "";
string var_r = "";
string var_s = "";
string var_t = "";
string var_v = "";
string var_w = "";
string var_x = "";
string var_y = "";
string var_z = "";
string var_aa = "";
string var_ab = "";
string var_ac = "";
string var_ad = "";
string var_af = "";
string var_ag = "";
string var_ah = "";
string var_ai = "";
string var_aj = "";
string var_ak = "";
double var_al;
double var_am;
double var_ar;
string var_ao;

try
{
Cursor.Current = Cursors.WaitCursor;
// IndexOf returns -1 when "Vampyre" is absent, so any race text containing it gets the skills
// below. The race is taken from the text box first, so this check follows the current entry.
var__main_race = __main_textboxrace.Text;
var_a = (var__main_race.IndexOf("Vampyre",0)).ToString(cul);
if ((var_a==""?0d:Double.Parse(var_a,cul))>-1d)
{
__main_addskill("Heal 1+con/turn at night");
__main_addskill("Drink Blood, restore all HP and MP, must feed 1/week");
__main_addskill("Bat Form, 3/day");
__main_addskill("Immune to cold, hunger and asphyxiation");
__main_addskill("Hypnotize 3/day, night only");
__main_addskill("Acute Hearing, night only");
__main_addskill("Excellent Vision, night only");
__main_addskill("Discern Heartbeat, night only");
// These level checks read the level left by the previous run, because the level is only worked out
// again from XP further down.
if ((var__main_level==""?0d:Double.Parse(var__main_level,cul))>4d)
{
__main_addskill("Wraithform, 3/day, 1 turn/level");
}
if ((var__main_level==""?0d:Double.Parse(var__main_level,cul))>8d)
{
__main_addskill("Attempt to control thirst");
__main_addskill("Turn mortal to Vampyre");
}
// A Vampyre's charisma is raised to at least 16, and the combo box is moved to match at index 13.
if ((var__main_charisma==""?0d:Double.Parse(var__main_charisma,cul))<16d)
{
var__main_charisma = "16";
__main_combocha.SelectedIndex=13;
}
}
// The summary is cleared first, so every later step can append to it and a rerun never repeats old
// text.
__main_statresults.Text = "";
// Table rows are indexed by the ability score, and each column holds one kind of modifier. A null
// or empty cell counts as 0, so only positive bonuses are printed.
var_b = var__main_attexp[(int)(var__main_strength==""?0d:double.Parse(var__main_strength,cul)),1];
if ((var_b==null?0d:Double.Parse(var_b==""?"0":var_b,cul))>0d)
{
__main_statresults.Text = __main_statresults.Text+"+"+((var_c = var__main_attexp[(int)(var__main_strength==""?0d:double.Parse(var__main_strength,cul)),1])==null?"":var_c)+" to hit, ";
}
var_d = var__main_attexp[(int)(var__main_strength==""?0d:double.Parse(var__main_strength,cul)),2];
if ((var_d==null?0d:Double.Parse(var_d==""?"0":var_d,cul))>0d)
{
__main_statresults.Text = __main_statresults.Text+"+"+((var_e = var__main_attexp[(int)(var__main_strength==""?0d:double.Parse(var__main_strength,cul)),2])==null?"":var_e)+" damage, ";
}
var_g = var__main_attexp[(int)(var__main_dexterity==""?0d:double.Parse(var__main_dexterity,cul)),3];
if ((var_g==null?0d:Double.Parse(var_g==""?"0":var_g,cul))>0d)
{
__main_statresults.Text = __main_statresults.Text+"+"+((var_i = var__main_attexp[(int)(var__main_dexterity==""?0d:double.Parse(var__main_dexterity,cul)),3])==null?"":var_i)+" missile, ";
}
var_m = var__main_attexp[(int)(var__main_dexterity==""?0d:double.Parse(var__main_dexterity,cul)),4];
// This column is tested for a negative value rather than a positive one, and the same value also
// feeds the Dex Bonus label. Any other value clears that label.
if ((var_m==null?0d:Double.Parse(var_m==""?"0":var_m,cul))<0d)
{
__main_statresults.Text = __main_statresults.Text+((var_o = var__main_attexp[(int)(var__main_dexterity==""?0d:double.Parse(var__main_dexterity,cul)),4])==null?"":var_o)+" AC, ";
__main_labeldexbonus.Text = "Dex Bonus: "+((var_p = var__main_attexp[(int)(var__main_dexterity==""?0d:double.Parse(var__main_dexterity,cul)),4])==null?"":var_p);
}
else
{
__main_labeldexbonus.Text = "";
}
var_r = var__main_attexp[(int)(var__main_constitution==""?0d:double.Parse(var__main_constitution,cul)),5];
if ((var_r==null?0d:Double.Parse(var_r==""?"0":var_r,cul))>0d)
{
__main_statresults.Text = __main_statresults.Text+"+"+((var_s = var__main_attexp[(int)(var__main_constitution==""?0d:double.Parse(var__main_constitution,cul)),5])==null?"":var_s)+" HP, ";
}
var_t = var__main_attexp[(int)(var__main_constitution==""?0d:double.Parse(var__main_constitution,cul)),6];
if ((var_t==null?0d:Double.Parse(var_t==""?"0":var_t,cul))>0d)
{
__main_statresults.Text = __main_statresults.Text+"+"+((var_v = var__main_attexp[(int)(var__main_constitution==""?0d:double.Parse(var__main_constitution,cul)),6])==null?"":var_v)+" vs poison, ";
}
// System shock and resurrection survival percentages come from a separate table and appear only
// when constitution is above 10.
if ((var__main_constitution==""?0d:Double.Parse(var__main_constitution,cul))>10d)
{
__main_statresults.Text = __main_statresults.Text+"SysShk: "+(((var_w = var__main_sysres[(int)(var__main_constitution==""?0d:double.Parse(var__main_constitution,cul)),1])==null?"":var_w)+"% ");
}
if ((var__main_constitution==""?0d:Double.Parse(var__main_constitution,cul))>10d)
{
__main_statresults.Text = __main_statresults.Text+"ResSrv: "+(((var_x = var__main_sysres[(int)(var__main_constitution==""?0d:double.Parse(var__main_constitution,cul)),2])==null?"":var_x)+"% ");
}
// The number of rounds is constitution plus level, for example constitution 14 at level 3 gives
// 17.
__main_statresults.Text = __main_statresults.Text+("fight for "+(((var__main_constitution==""?0d:double.Parse(var__main_constitution,cul))+(var__main_level==""?0d:double.Parse(var__main_level,cul))).ToString(cul))+" rounds, ");
var_y = var__main_attexp[(int)(var__main_intelligence==""?0d:double.Parse(var__main_intelligence,cul)),7];
if ((var_y==null?0d:Double.Parse(var_y==""?"0":var_y,cul))>0d)
{
__main_statresults.Text = __main_statresults.Text+"+"+((var_z = var__main_attexp[(int)(var__main_intelligence==""?0d:double.Parse(var__main_intelligence,cul)),7])==null?"":var_z)+" Init, ";
}
// XP and race are taken from their text boxes again before the level search begins.
var__main_xp = __main_textxp.Text;
var__main_race = __main_textboxrace.Text;
var_aa = "1";
var_al = 50d;
var_am=(var_aa==""?0d:Double.Parse(var_aa,cul));
// Walks indices 1 to 50 through row 2 of the XP table and stops at the first threshold above the
// current XP. The level then becomes the row 1 entry one column earlier. If no threshold is
// higher, the loop ends with the index at 51 and the level stays as it was.
while (var_am<=var_al)
{
double var_ft = (var__main_xp==""?0d:double.Parse(var__main_xp,cul));
var_ab = var__main_xptable[2,(int)(var_aa==""?0d:double.Parse(var_aa,cul))];
if(var_ft<(var_ab==null?0d:Double.Parse(var_ab==""?"0":var_ab,cul)))
{
var__main_level = (var_ac = var__main_xptable[1,(int)((var_aa==""?0d:double.Parse(var_aa,cul))-1d)])==null?"":var_ac;
break;
}
var_ar=(var_am=var_am+1d);
var_aa = var_ar.ToString(cul);
}
// A level of "0" is shown and used as 1.
if (LCompareEqual(var__main_level,"0"))
{
var__main_level = "1";
}
// While the index is below 50, the next XP target is the threshold that stopped the search.
// Otherwise the next target is 0.
if ((var_aa==""?0d:double.Parse(var_aa,cul))<50d)
{
var__main_xpnext = (var_ad = var__main_xptable[2,(int)(var_aa==""?0d:double.Parse(var_aa,cul))])==null?"":var_ad;
}
else
{
var__main_xpnext = "0";
}
// The check for a leading 'd' chooses integer formatting only for "d" patterns. This pattern is
// custom, so the value is formatted as a double with group separators, and a target of 0 prints as
// an empty string.
__main_labellevel.Text = "Level: "+var__main_level+" next at: "+((var_af = ("#,###,###").ToLower(cul))[0] =='d'?((int)(var__main_xpnext==""?0d:double.Parse(var__main_xpnext,cul))).ToString(var_af,cul):(var__main_xpnext==""?0d:double.Parse(var__main_xpnext,cul)).ToString(var_af,cul));
// Splits the HP spinner value into five location values using factors of 0.15, 0.8, 0.6, 0.2 and
// 0.25. "##0" rounds each one, for example 20 HP gives 3/16/12/4/5.
__main_labellochits.Text = "Locations: "+((var_ag = ("##0").ToLower(cul))[0] == 'd'?((int)((double)__main_numhp.Value*0.15)).ToString(var_ag,cul):((double)__main_numhp.Value*0.15).ToString(var_ag,cul))+"/"+((var_ah = ("##0").ToLower(cul))[0] == 'd'?((int)((double)__main_numhp.Value*0.8)).ToString(var_ah,cul):((double)__main_numhp.Value*0.8).ToString(var_ah,cul))+"/"+((var_ai = ("##0").ToLower(cul))[0] == 'd'?((int)((double)__main_numhp.Value*0.6)).ToString(var_ai,cul):((double)__main_numhp.Value*0.6).ToString(var_ai,cul))+"/"+((var_aj = ("##0").ToLower(cul))[0] == 'd'?((int)((double)__main_numhp.Value*0.2)).ToString(var_aj,cul):((double)__main_numhp.Value*0.2).ToString(var_aj,cul))+"/"+((var_ak = ("##0").ToLower(cul))[0] == 'd'?((int)((double)__main_numhp.Value*0.25)).ToString(var_ak,cul):((double)__main_numhp.Value*0.25).ToString(var_ak,cul));
// Above level 2, STI is five percent per level, for example level 4 gives 20%.
if ((var__main_level==""?0d:Double.Parse(var__main_level,cul))>2d)
{
__main_labelsti.Text = ("STI: "+((5d*(var__main_level==""?0d:double.Parse(var__main_level,cul))).ToString(cul)))+"%";
}
else
{
__main_labelsti.Text = "-";
}
// With dexterity above 14, dodge is twice dexterity plus five per level, for example dex 16 at
// level 3 gives 47%. Above level 2 it also gets " x2".
if ((var__main_dexterity==""?0d:Double.Parse(var__main_dexterity,cul))>14d)
{
__main_labeldodge.Text = "Dodge: "+(((((var__main_dexterity==""?0d:double.Parse(var__main_dexterity,cul))*2d)+(5d*(var__main_level==""?0d:double.Parse(var__main_level,cul)))).ToString(cul)))+"%";
if ((var__main_level==""?0d:Double.Parse(var__main_level,cul))>2d)
{
__main_labeldodge.Text = __main_labeldodge.Text+" x2";
}
}
else
{
__main_labeldodge.Text = "-";
}
// The skill list and the spells by level are refreshed only after the new level is known.
__main_listskillsh_selectionchanged("0","0");
__main_dispspellslevel();
// Each class whose ability minimums are met is added to the list with a trailing comma, in fixed
// order. The checks are independent, so one character can qualify for several classes.
__main_statresults.Text = __main_statresults.Text+" Classes: ";
if ((var__main_strength==""?0d:Double.Parse(var__main_strength,cul))>=15d)
{
if ((var__main_dexterity==""?0d:Double.Parse(var__main_dexterity,cul))>=14d)
{
__main_statresults.Text = __main_statresults.Text+"Archer, ";
}
}
if ((var__main_intelligence==""?0d:Double.Parse(var__main_intelligence,cul))>=15d)
{
if ((var__main_dexterity==""?0d:Double.Parse(var__main_dexterity,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Assassin, ";
}
}
if ((var__main_strength==""?0d:Double.Parse(var__main_strength,cul))>=13d)
{
if ((var__main_constitution==""?0d:Double.Parse(var__main_constitution,cul))>=14d)
{
__main_statresults.Text = __main_statresults.Text+"Barbarian, ";
}
}
if ((var__main_strength==""?0d:Double.Parse(var__main_strength,cul))>=15d)
{
if ((var__main_intelligence==""?0d:Double.Parse(var__main_intelligence,cul))>=16d)
{
if ((var__main_dexterity==""?0d:Double.Parse(var__main_dexterity,cul))>=14d)
{
__main_statresults.Text = __main_statresults.Text+"Battlemage, ";
}
}
}
if ((var__main_wisdom==""?0d:Double.Parse(var__main_wisdom,cul))>=13d)
{
if ((var__main_charisma==""?0d:Double.Parse(var__main_charisma,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Druid, ";
}
}
if ((var__main_strength==""?0d:Double.Parse(var__main_strength,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Fighter, ";
}
if ((var__main_charisma==""?0d:Double.Parse(var__main_charisma,cul))>=16d)
{
__main_statresults.Text = __main_statresults.Text+"Paladin, ";
}
if ((var__main_wisdom==""?0d:Double.Parse(var__main_wisdom,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Priest, ";
}
if ((var__main_wisdom==""?0d:Double.Parse(var__main_wisdom,cul))>=13d)
{
if ((var__main_constitution==""?0d:Double.Parse(var__main_constitution,cul))>=14d)
{
__main_statresults.Text = __main_statresults.Text+"Ranger, ";
}
}
if ((var__main_strength==""?0d:Double.Parse(var__main_strength,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Rider, ";
}
if ((var__main_magic==""?0d:Double.Parse(var__main_magic,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Sorcerer, ";
}
if ((var__main_wisdom==""?0d:Double.Parse(var__main_wisdom,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Sword Cultist, ";
}
if ((var__main_dexterity==""?0d:Double.Parse(var__main_dexterity,cul))>=15d)
{
__main_statresults.Text = __main_statresults.Text+"Thief, ";
}
// The wait cursor is put back only on this path, and only after every step has finished.
Cursor.Current = Cursors.Default;
return var_ao="";
}
catch(Exception exc)
{
// Any error in the steps above is reported under this method's name, and the method still returns
// an empty string.
ShowError(exc,"_main_calculatechar");
return var_ao="";
}
}

/// <summary>
/// Stores the chosen strength value, ignores the index, and recalculates the whole sheet so every
/// derived value reflects the new score.
/// </summary>
private string __main_combostr_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_strength = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_combostr_selectionchanged");
return "";
}
}

/// <summary>
/// Stores the chosen intelligence value, which affects initiative and several class minimums, and
/// then recalculates everything.
/// </summary>
private string __main_comboint_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_intelligence = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_comboint_selectionchanged");
return "";
}
}

/// <summary>
/// Stores the chosen wisdom value, used only by the class checks, and then recalculates.
/// </summary>
private string __main_combowis_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_wisdom = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_combowis_selectionchanged");
return "";
}
}

/// <summary>
/// Stores the chosen constitution value, which feeds HP, poison, shock, resurrection and rounds,
/// and then recalculates.
/// </summary>
private string __main_combocon_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_constitution = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_combocon_selectionchanged");
return "";
}
}

/// <summary>
/// Stores the chosen dexterity value, which drives missile, AC, dodge and several class checks, and
/// then recalculates.
/// </summary>
private string __main_combodex_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_dexterity = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_combodex_selectionchanged");
return "";
}
}

/// <summary>
/// Stores the chosen charisma value before recalculating. For a Vampyre, a value below 16 is then
/// raised to 16 again.
/// </summary>
private string __main_combocha_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_charisma = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_combocha_selectionchanged");
return "";
}
}

/// <summary>
/// Stores the chosen magic value, which is read only by the Sorcerer check, and then recalculates.
/// </summary>
private string __main_combomag_selectionchanged(string var__main_index, 
string var__main_value)
{

try
{
var__main_magic = var__main_value;
__main_calculatechar();
return "";
}
catch(Exception exc)
{
ShowError(exc,"_main_combomag_selectionchanged");
return "";
}
}
}
}
