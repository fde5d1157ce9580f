/*
 * Handles the character sheet's class choice, skill list and several menu and button events, all
 * working on shared fields of the b4p class. Choosing a class checks ability minimums, sets the
 * hit-dice label and type, and loads a 50-row experience table from a data file picked by class.
 * Adding or deleting a held skill edits listskillsh and then rebuilds a details label whose
 * percentages come from the skills table, the abilities and the level. The two rtf helpers replace
 * the first occurrence of a tag inside the shared tline field. Numbers are held as strings and
 * converted through the three helpers at the end.
 */
using System;
using System.IO;

using System.Windows.Forms;

namespace Dbasic {
  public partial class b4p { 
    /////////////////////////////SUBS LIST///////////////////
  private  string __main_comboclass_selectionchanged(string var__main_index, string var__main_value) {
    // isclass starts at "1" and any failed minimum flips it to "0"; the check only warns, because
    // the class, label and experience table are still set for a class the abilities don't meet.
    string var__main_isclass= "";

    string var__main_r= "";

    string var__main_stingy= "";

    string var__main_newstring= "";

    string var__main_newexp= "";

    try {
      var__main_class=var__main_value;
      // Both menu captions name the chosen class before any check runs, so they change even when
      // the class is refused.
      __main_menuclassskills.Text=("Add skills for "+var__main_value);
      __main_menuclassweapons.Text=("Display weapons for "+var__main_value);
      var__main_isclass="1";
      // d10 is the default hit die, kept by Assassin, Martial Artist, Paladin and Ranger, which
      // never overwrite it.
      var__main_hdtype="d10";
      __main_labelhp.Text="Hit Points";
      // Each case joins its minimums with OR, so one low score fails the class: an Archer with
      // dexterity 13 and strength 18 gets isclass "0". Scores go through VarToDouble, so an empty
      // score counts as 0 and fails every minimum.
      switch(var__main_class) {
        case "Archer":
          if ((VarToDouble(var__main_dexterity)<14) || (VarToDouble(var__main_strength)<15)) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d12 hit dice");
          var__main_hdtype="d12";
          break;
        case "Assassin":
          if ((VarToDouble(var__main_intelligence)<15) || (VarToDouble(var__main_dexterity)<15)) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d10 hit dice");
          break;
        case "Barbarian":
          if ((VarToDouble(var__main_strength)<13) || (VarToDouble(var__main_constitution)<14)) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d12 hit dice");
          var__main_hdtype="d12";
          break;
        case "Battlemage":
          // Battlemage needs all three at once: strength 15, intelligence 16 and dexterity 14.
          if ((VarToDouble(var__main_strength)<15) || ((VarToDouble(var__main_intelligence)<16) || (VarToDouble(var__main_dexterity)<14))) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d8 hit dice");
          var__main_hdtype="d8";
          break;
        case "Druid":
          if ((VarToDouble(var__main_wisdom)<13) || (VarToDouble(var__main_charisma)<15)) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d8 hit dice");
          var__main_hdtype="d8";
          break;
        case "Fighter":
          if (VarToDouble(var__main_strength)<15) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d12 hit dice");
          var__main_hdtype="d12";
          break;
        case "Martial Artist":
          if (VarToDouble(var__main_strength)<15) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d10 hit dice");
          break;
        case "Paladin":
          if (VarToDouble(var__main_charisma)<16) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d10 hit dice");
          break;
        case "Priest":
          if (VarToDouble(var__main_wisdom)<15) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d8 hit dice");
          var__main_hdtype="d8";
          break;
        case "Ranger":
          if ((VarToDouble(var__main_wisdom)<13) || (VarToDouble(var__main_constitution)<14)) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d10 hit dice");
          break;
        case "Rider":
          if (VarToDouble(var__main_strength)<15) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d12 hit dice");
          var__main_hdtype="d12";
          break;
        case "Sorcerer":
          if (VarToDouble(var__main_magic)<15) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d6 hit dice");
          var__main_hdtype="d6";
          break;
        case "Sword Cultist":
          if (VarToDouble(var__main_wisdom)<15) {
            var__main_isclass="0";
          }
          __main_labelhp.Text=(__main_labelhp.Text+" (d8 hit dice");
          var__main_hdtype="d8";
          break;
        case "Thief":
          if (VarToDouble(var__main_dexterity)<15) {
            var__main_isclass="0";
          }
          var__main_hdtype="d6";
          __main_labelhp.Text=(__main_labelhp.Text+" (d6 hit dice");
          break;
      }
      // The per-level bonus is column 5 of the attexp row indexed by constitution; constitution 16
      // reads attexp[16, 5], so a cell holding "2" gives "Hit Points (d12 hit dice+2/level)" for a
      // d12 class. A class name matching no case adds nothing before this.
      __main_labelhp.Text=(__main_labelhp.Text+"+"+var__main_attexp[VarToInt(var__main_constitution), 5]+"/level)");
      // Druid, Priest and Sword Cultist share one table file, Sorcerer and Battlemage another,
      // Thief has its own, and every other class, including names no case lists, falls to the
      // default file.
      switch(var__main_class) {
        case "Druid":
        case "Priest":
        case "Sword Cultist":
          var__main_newexp="xppriest.gcd";
          break;
        case "Thief":
          var__main_newexp="xpthief.gcd";
          break;
        case "Sorcerer":
        case "Battlemage":
          var__main_newexp="xpsorc.gcd";
          break;
        default:
          var__main_newexp="xpbasic.gcd";
          break;
      }
      // The table file is opened as UTF-8 from b4pdir and tracked in htStreams under the
      // "_main_c2" key.
      htStreams.Add("_main_c2", new CStreamReader(Path.Combine(b4pdir, var__main_newexp), System.Text.Encoding.UTF8));
      var__main_r="1";
      // Rows 1 to 50 each take two consecutive lines, stored in xptable[1, r] and xptable[2, r];
      // once ReadLine returns null the cell gets "@eof@", so a 60-line file fills rows 1 to 30 and
      // leaves "@eof@" in rows 31 to 50.
      while (VarToDouble(var__main_r)<=50) {
        var__main_stingy=((CStreamReader)htStreams["_main_c2"]).ReadLine();
        var__main_xptable[1, VarToInt(var__main_r)]=((var__main_stingy==null)?"@eof@":var__main_stingy);
        var__main_newstring=((CStreamReader)htStreams["_main_c2"]).ReadLine();
        var__main_xptable[2, VarToInt(var__main_r)]=((var__main_newstring==null)?"@eof@":var__main_newstring);
        var__main_r=DoubleToStr(VarToDouble(var__main_r)+1);
      }
      // Closing the reader and removing "_main_c2" frees the key for the next class change, which
      // adds it again.
      if (htStreams.Contains("_main_c2")) {((IStream)htStreams["_main_c2"]).Close();htStreams.Remove("_main_c2");System.GC.Collect();}
      // The warning comes only after the table is loaded, and nothing set above is undone.
      if (LCompareEqual(var__main_isclass, "0")) {
        System.Windows.Forms.MessageBox.Show("You don't qualify for that class!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);//msgbox "You don't qualify for that class!"
      }
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_comboclass_selectionchanged");}
    return ""; 
  }
  /// <summary>
  /// The menu handlers below only show or close their forms; an exception goes to ShowError with
  /// the handler name, and each returns an empty string like the other subs here.
  /// </summary>
  private  string __main_menunotes_click() {
    try {
      __main_formnotes.show();//show formnotes
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menunotes_click");}
    return ""; 
  }
  private  string __main_buttonclosenotes_click() {
    try {
      __main_formnotes.close();//close formnotes
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_buttonclosenotes_click");}
    return ""; 
  }
  private  string __main_menuarmour_click() {
    try {
      __main_formarmour.show();//show formarmour
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menuarmour_click");}
    return ""; 
  }
  private  string __main_menuskills_click() {
    try {
      __main_formskills.show();//show formskills
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menuskills_click");}
    return ""; 
  }
  private  string __main_menuspells_click() {
    try {
      __main_formspells.show();//show formspells
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menuspells_click");}
    return ""; 
  }
  private  string __main_comboboxac_selectionchanged(string var__main_index, string var__main_value) {
    try {
      // Stores the selected text unchanged in the shared var__main_ac field; nothing is
      // recalculated here.
      var__main_ac=var__main_value;
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_comboboxac_selectionchanged");}
    return ""; 
  }
  private  string __main_textboxxp_keypress(string var__main_key) {
    try {
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_textboxxp_keypress");}
    return ""; 
  }
  private  string __main_textboxxp_lostfocus() {
    try {
      // Leaving the experience box recalculates the character, the same as the calc button does.
      __main_calculatechar();
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_textboxxp_lostfocus");}
    return ""; 
  }
  private  string __main_buttoncalc_click() {
    try {
      __main_calculatechar();
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_buttoncalc_click");}
    return ""; 
  }
  private  string __main_formbasics_close() {
    try {
      // Closing the basics form saves through the save button handler.
      __main_buttonsave_click();
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_formbasics_close");}
    return ""; 
  }
  private  string __main_menustats_click() {
    try {
      __main_formstats.show();//show formstats
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menustats_click");}
    return ""; 
  }
  private  string __main_processrtf(string var__main_tag, string var__main_tagreplace) {
    string var__main_sni= "";

    string var__main_taglen= "";

    string var__main_p0= "";

    string var__main_p1= "";

    try {
      // IndexOf from position 0 finds only the first occurrence and gives -1 when tag is absent,
      // which leaves tline unchanged; later occurrences stay as they are.
      var__main_sni=DoubleToStr(var__main_tline.IndexOf(var__main_tag, 0));//var sni = tline.indexof(tag, 0)
      var__main_taglen=DoubleToStr(var__main_tag.Length);//getstringlength(tag, taglen)
      if (VarToDouble(var__main_sni)>-1) {
        // p0 is the text before the tag and p1 starts right after it: for tline "Name: <n>!" and
        // tag "<n>", sni is 6 and taglen 3, so p0 is "Name: " and p1 starts at index 9.
        var__main_p0=Other.SubString(var__main_tline, 0, VarToInt(var__main_sni));//getsubstring(tline, 0, sni, p0)
        var__main_p1=Other.SubString(var__main_tline, (int)(VarToDouble(var__main_sni)+VarToDouble(var__main_taglen)), (int)(var__main_tline.Length-VarToDouble(var__main_taglen)));//getsubstring(tline, sni + taglen, tline.length - taglen, p1)
        var__main_tline=var__main_p0+var__main_tagreplace+var__main_p1;//tline = p0 + tagreplace + p1
      }
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_processrtf");}
    return ""; 
  }

  private  string __main_processrtflines(string var__main_tag, string var__main_tagreplace) {
    // Works like __main_processrtf, but first turns a multi-line replacement into one string with
    // "<br>" after each kept line.
    string var__main_sni= "";

    string var__main_taglen= "";

    string var__main_p0= "";

    string var__main_p1= "";

    string var__main_temps= "";

    try {
      var__main_sni=DoubleToStr(var__main_tline.IndexOf(var__main_tag, 0));//var sni = tline.indexof(tag, 0)
      var__main_taglen=DoubleToStr(var__main_tag.Length);//getstringlength(tag, taglen)
      if (VarToDouble(var__main_sni)>-1) {
        var__main_p0=Other.SubString(var__main_tline, 0, VarToInt(var__main_sni));//getsubstring(tline, 0, sni, p0)
        var__main_p1=Other.SubString(var__main_tline, (int)(VarToDouble(var__main_sni)+VarToDouble(var__main_taglen)), (int)(var__main_tline.Length-VarToDouble(var__main_taglen)));//getsubstring(tline, sni + taglen, tline.length - taglen, p1)
        // The replacement is written to temp.txt in b4pdir, overwriting it, and read back with
        // ReadLine so that it splits into lines.
        htStreams.Add("_main_n1", new CStreamWriter(Path.Combine(b4pdir, "temp.txt"), false, System.Text.Encoding.UTF8));
        ((CStreamWriter)htStreams["_main_n1"]).WriteLine(var__main_tagreplace);
        // The writer is closed before the same "_main_n1" key is reused for the reader.
        if (htStreams.Contains("_main_n1")) {((IStream)htStreams["_main_n1"]).Close();htStreams.Remove("_main_n1");System.GC.Collect();}
        htStreams.Add("_main_n1", new CStreamReader(Path.Combine(b4pdir, "temp.txt"), System.Text.Encoding.UTF8));
        var__main_temps=((CStreamReader)htStreams["_main_n1"]).ReadLine();
        // The first line is always kept with its "<br>", even when empty, while later empty lines
        // are dropped: for "a\n\nb" the result is "a<br>b<br>".
        var__main_tagreplace=(((var__main_temps==null)?"@eof@":var__main_temps)+"<br>");
        // tline is reused as the read buffer, so p0 and p1 must be taken before this loop; it ends
        // when ReadLine returns null and tline becomes "@eof@".
        while (!LCompareEqual(var__main_tline, "@eof@")) {
          var__main_temps=((CStreamReader)htStreams["_main_n1"]).ReadLine();
          var__main_tline=((var__main_temps==null)?"@eof@":var__main_temps);
          if ((!LCompareEqual(var__main_tline, "")) && (!LCompareEqual(var__main_tline, "@eof@"))) {
            var__main_tagreplace=var__main_tagreplace+var__main_tline+"<br>";
          }
        }
        // The reader is closed and its key removed before tline is rebuilt from p0, the joined
        // text and p1.
        if (htStreams.Contains("_main_n1")) {((IStream)htStreams["_main_n1"]).Close();htStreams.Remove("_main_n1");System.GC.Collect();}
        var__main_tline=var__main_p0+var__main_tagreplace+var__main_p1;//tline = p0 + tagreplace + p1
      }
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_processrtflines");}
    return ""; 
  }
  private  string __main_buttonaddskill_click() {
    // Adds the selected entry of listskillsa to the held list listskillsh unless an item with the
    // same text is already there.
    string var__main_i= "";

    double var__foriend;

    double var__fori;

    bool var__main_found;
    try {
      // With nothing selected only a message is shown, but the sort and details refresh below
      // still run.
      if (DoubleToStr(__main_listskillsa.SelectedIndex)==DoubleToStr(-1)) {
        System.Windows.Forms.MessageBox.Show("Select a skill to add first!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);//msgbox "Select a skill to add first!"
      }
      else {
        var__main_i="0";
        var__foriend=(__main_listskillsh.Items.Count-1d);
        var__fori=VarToDouble(var__main_i);
        var__main_found=false;
        // Scans the held items by index; the first exact text match shows a message, sets found
        // and stops the scan.
        while (var__fori<=var__foriend) {
          if (__main_listskillsh.Items[VarToInt(var__main_i)].ToString()==__main_listskillsa.Items[__main_listskillsa.SelectedIndex].ToString()) {
            System.Windows.Forms.MessageBox.Show("Skill already added!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);//msgbox "Skill already added!"
            var__main_found=true;
            break;
          }
          var__fori=var__fori+(1);
          var__main_i=DoubleToStr(var__fori);
        }
        if (!var__main_found) {
          __main_listskillsh.Items.Add(__main_listskillsa.Items[__main_listskillsa.SelectedIndex].ToString());//listadd listskillsh, listskillsa.text
        }
      }
      // Sorting and rebuilding the details label run on every path, including a duplicate or no
      // selection; the "0" arguments are never read by the details handler.
      __main_sortskills();
      __main_listskillsh_selectionchanged("0", "0");
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_buttonaddskill_click");}
    return ""; 
  }
  private  string __main_buttondelskill_click() {
    try {
      if (DoubleToStr(__main_listskillsh.SelectedIndex)==DoubleToStr(-1)) {
        System.Windows.Forms.MessageBox.Show("Select a skill to add first!", "", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);//msgbox "Select a skill to add first!"
      }
      else {
        // selectionEvent is switched off around RemoveAt and back on after it, and the label is
        // then rebuilt by the explicit call below.
        __main_listskillsh.selectionEvent=false;//listselectionevent listskillsh, false
        __main_listskillsh.Items.RemoveAt(__main_listskillsh.SelectedIndex);//listremove listskillsh
        __main_listskillsh.selectionEvent=true;//listselectionevent listskillsh, true
      }
      __main_listskillsh_selectionchanged("0", "0");
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_buttondelskill_click");}
    return ""; 
  }
  private  string __main_listskillsh_selectionchanged(string var__main_index, string var__main_value) {
    // Rebuilds labelskilldetails from scratch for every held skill, never reading index or value.
    // Each held name is matched against rows 1 to skills[0, 0] of the skills table, where column 1
    // holds the name and column 2 the roll formula text.
    string var__main_hascharislevel= "";

    string var__main_hasskill= "";

    string var__main_c1= "";

    string var__main_j= "";

    string var__main_i= "";

    string var__main_skillroll= "";

    double var__foriend;

    double var__forjend;

    double var__fori;

    double var__forj;
    try {
      var__main_hascharislevel="0";
      __main_labelskilldetails.Text="";
      var__main_i="0";
      var__foriend=(__main_listskillsh.Items.Count-1d);
      var__fori=VarToDouble(var__main_i);
      while (var__fori<=var__foriend) {
        var__main_hasskill="0";
        var__main_j="1";
        // skills[0, 0] holds the row count; when it is null the inner loop never runs and every
        // held skill is listed by name only.
        var__forjend=(var__main_skills[0, 0]==null) ? 0d : VarToDouble(var__main_skills[0, 0]);
        var__forj=VarToDouble(var__main_j);
        while (var__forj<=var__forjend) {
          if (RCompareEqual(__main_listskillsh.Items[VarToInt(var__main_i)].ToString(), var__main_skills[VarToInt(var__main_j), 1] ?? "")) {
            var__main_hasskill="1";
            __main_labelskilldetails.Text=(__main_labelskilldetails.Text+var__main_skills[VarToInt(var__main_j), 1]+" ");
            var__main_skillroll=var__main_skills[VarToInt(var__main_j), 2];
            // The formula text picks the percentage: the named ability, times 2 or 3 where stated,
            // plus 5 per level. With dexterity 15 and level 3, "DEX x2 + 5% / lvl" gives 30 + 15 =
            // 45 and the label shows "45%". Each spelling is its own case, so the text must match
            // one exactly.
            switch(var__main_skillroll) {
              case "CHA + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_charisma)+(VarToDouble(var__main_level)*5)));
                break;
              case "CHA x2 + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_charisma)*2)+(VarToDouble(var__main_level)*5));
                break;
              case "DEX x2 + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_dexterity)*2)+(VarToDouble(var__main_level)*5));
                break;
              case "DEX x3 + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_dexterity)*3)+(VarToDouble(var__main_level)*5));
                break;
              case "DEX+ 5% / lvl":
                var__main_hascharislevel=DoubleToStr(VarToDouble(var__main_dexterity)+(VarToDouble(var__main_level)*5));
                break;
              case "DEXx2 +5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_dexterity)*2)+(VarToDouble(var__main_level)*5));
                break;
              case "INT + 5% / lvl":
                var__main_hascharislevel=DoubleToStr(VarToDouble(var__main_intelligence)+(VarToDouble(var__main_level)*5));
                break;
              case "INT + CHA + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_charisma)+VarToDouble(var__main_intelligence))+(VarToDouble(var__main_level)*5));
                break;
              case "INT + CHA +5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_charisma)+VarToDouble(var__main_intelligence))+(VarToDouble(var__main_level)*5));
                break;
              case "INT + DEX +5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)+VarToDouble(var__main_dexterity))+(VarToDouble(var__main_level)*5));
                break;
              case "INT + STR +5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)+VarToDouble(var__main_strength))+(VarToDouble(var__main_level)*5));
                break;
              case "INT + WIS +5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)+VarToDouble(var__main_wisdom))+(VarToDouble(var__main_level)*5));
                break;
              case "INT + WIS +5%/lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)+VarToDouble(var__main_wisdom))+(VarToDouble(var__main_level)*5));
                break;
              case "INT x2 + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)*2)+(VarToDouble(var__main_level)*5));
                break;
              case "INT x3 + 5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)*3)+(VarToDouble(var__main_level)*5));
                break;
              case "INTx2 +5% / lvl":
                var__main_hascharislevel=DoubleToStr((VarToDouble(var__main_intelligence)*2)+(VarToDouble(var__main_level)*5));
                break;
              // An unknown formula yields "0", and so does a sum that comes to 0; either way no
              // percentage is shown below.
              default:
                var__main_hascharislevel="0";
                break;
            }
            if (LCompareEqual(var__main_hascharislevel, "0")) {
              __main_labelskilldetails.Text=__main_labelskilldetails.Text+"";
            }
            else {
              __main_labelskilldetails.Text=__main_labelskilldetails.Text+var__main_hascharislevel+"%";
            }
            // A comma follows every skill except the last held item; a name matching several rows
            // is written once per matching row.
            if (VarToDouble(var__main_i)<(__main_listskillsh.Items.Count-1d)) {
              __main_labelskilldetails.Text=__main_labelskilldetails.Text+", ";
            }
          }
          var__forj=var__forj+(1);
          var__main_j=DoubleToStr(var__forj);
        }
        // Skills with no table row are listed by name alone.
        if (LCompareEqual(var__main_hasskill, "0")) {
          __main_labelskilldetails.Text=__main_labelskilldetails.Text+__main_listskillsh.Items[VarToInt(var__main_i)].ToString();
          if (__main_listskillsh.Items[VarToInt(var__main_i)].ToString()=="Two-Handed Fighting") {
            // Two-Handed Fighting gains one attack per full four levels: level 9 gives floor(9 /
            // 4) = 2 and " (+2 attacks)"; below level 4 nothing is added.
            var__main_c1=DoubleToStr(Math.Floor((VarToDouble(var__main_level)/4)));
            if (VarToDouble(var__main_c1)>0) {
              __main_labelskilldetails.Text=__main_labelskilldetails.Text+" (+"+var__main_c1+" attacks)";
            }
          }
          if (VarToDouble(var__main_i)<(__main_listskillsh.Items.Count-1d)) {
            __main_labelskilldetails.Text=__main_labelskilldetails.Text+", ";
          }
        }
        var__fori=var__fori+(1);
        var__main_i=DoubleToStr(var__fori);
      }
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_listskillsh_selectionchanged");}
    return ""; 
  }
  private  string __main_menuc1_click() {
    try {
      // Saves while the previous menu item is still checked, marks menuc1 alone of the eight
      // items, then loads.
      __main_buttonsave_click();
      __main_menuc1.Checked=true;
      __main_menuc2.Checked=false;
      __main_menuc3.Checked=false;
      __main_menuc4.Checked=false;
      __main_menuc5.Checked=false;
      __main_menuc6.Checked=false;
      __main_menuc7.Checked=false;
      __main_menuc8.Checked=false;
      __main_buttonload_click();
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menuc1_click");}
    return ""; 
  }
  private  string __main_menuc2_click() {
    try {
      // Same save, check and load order as __main_menuc1_click, with menuc2 as the single checked
      // item.
      __main_buttonsave_click();
      __main_menuc1.Checked=false;
      __main_menuc2.Checked=true;
      __main_menuc3.Checked=false;
      __main_menuc4.Checked=false;
      __main_menuc5.Checked=false;
      __main_menuc6.Checked=false;
      __main_menuc7.Checked=false;
      __main_menuc8.Checked=false;
      __main_buttonload_click();
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menuc2_click");}
    return ""; 
  }
  private  string __main_menuc3_click() {
    try {
      // Same save, check and load order again, with menuc3 as the single checked item.
      __main_buttonsave_click();
      __main_menuc1.Checked=false;
      __main_menuc2.Checked=false;
      __main_menuc3.Checked=true;
      __main_menuc4.Checked=false;
      __main_menuc5.Checked=false;
      __main_menuc6.Checked=false;
      __main_menuc7.Checked=false;
      __main_menuc8.Checked=false;
      __main_buttonload_click();
      return "";
    } catch(Exception exception_){ShowError(exception_, "_main_menuc3_click");}
    return ""; 
  }

  private static double VarToDouble(string value) {
    // An empty string reads as 0; other text is parsed with the cul culture and throws on
    // non-numbers, which the calling handler's catch passes to ShowError.
    return (value=="") ? 0d : double.Parse(value, cul);
  }

  private static int VarToInt(string value) {
    // The cast truncates toward zero: "3.7" gives 3 and "-2.5" gives -2, so a fractional score or
    // index is cut, not rounded.
    return (int)VarToDouble(value);
  }

  private static string DoubleToStr(double value) {
    // Formats with the same cul culture so VarToDouble can parse the text back; the string loop
    // counters above round-trip this way, 5 becoming "5" and back to 5.
    return value.ToString(cul);
  }
 }}
