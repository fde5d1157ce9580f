using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic
{
    public partial class b4p
    {
        private void initialize()
        {
            __main_formbasics = new CEnhancedForm { ClientSize = new Size(screenX, screenY) };
            __main_formstats = new CEnhancedForm { Text = "Stats", ClientSize = new Size(screenX, screenY) };
            __main_formarmour = new CEnhancedForm { Text = "Armour", ClientSize = new Size(screenX, screenY) };
            __main_formskills = new CEnhancedForm { Text = "Skills", ClientSize = new Size(screenX, screenY) };
            __main_formspells = new CEnhancedForm { Text = "Spells", ClientSize = new Size(screenX, screenY) };
            __main_formspelldetail = new CEnhancedForm { Text = "Spell details", ClientSize = new Size(screenX, screenY) };
            __main_formspellbook = new CEnhancedForm { Text = "Spellbook", ClientSize = new Size(screenX, screenY) };
            __main_formweapongrid = new CEnhancedForm { Text = "Weapons", ClientSize = new Size(screenX, screenY) };
            __main_formnotes = new CEnhancedForm { Text = "Notes", ClientSize = new Size(screenX, screenY) };
            __main_formtemplates = new CEnhancedForm { Text = "Templates", ClientSize = new Size(screenX, screenY) };

            __main_label10 = new CEnhancedLabel { Text = "Name", Bounds = new Rectangle(2, 6, 50, 18), Parent = __main_formbasics };
            __main_textname = new CEnhancedTextBox { Bounds = new Rectangle(55, 4, 180, 20), Parent = __main_formbasics };
            __main_label11 = new CEnhancedLabel { Text = "Race", Bounds = new Rectangle(2, 30, 50, 18), Parent = __main_formbasics };
            __main_textboxrace = new CEnhancedTextBox { Bounds = new Rectangle(55, 28, 180, 20), Parent = __main_formbasics };
            __main_label17 = new CEnhancedLabel { Text = "Class", Bounds = new Rectangle(2, 54, 50, 18), Parent = __main_formbasics };
            __main_comboclass = new CEnhancedCombo { Bounds = new Rectangle(55, 52, 95, 20), Parent = __main_formbasics };
            __main_comboclass.Items.AddRange(new object[] { "Archer", "Assassin", "Barbarian", "Battlemage", "Druid", "Fighter", "Martial Artist", "Paladin", "Priest", "Ranger", "Rider", "Sorcerer", "Sword Cultist", "Thief" });
            __main_textboxoc = new CEnhancedTextBox { Bounds = new Rectangle(155, 52, 80, 20), Parent = __main_formbasics };
            __main_label18 = new CEnhancedLabel { Text = "Player", Bounds = new Rectangle(2, 78, 50, 18), Parent = __main_formbasics };
            __main_textboxparental = new CEnhancedTextBox { Bounds = new Rectangle(55, 76, 180, 20), Parent = __main_formbasics };
            __main_label19 = new CEnhancedLabel { Text = "Age", Bounds = new Rectangle(2, 102, 50, 18), Parent = __main_formbasics };
            __main_textboxage = new CEnhancedTextBox { Bounds = new Rectangle(55, 100, 40, 20), Parent = __main_formbasics };
            __main_label1 = new CEnhancedLabel { Text = "Created", Bounds = new Rectangle(100, 102, 50, 18), Parent = __main_formbasics };
            __main_textboxcreated = new CEnhancedTextBox { Bounds = new Rectangle(155, 100, 80, 20), Parent = __main_formbasics };
            __main_buttonmenustats = new CEnhancedButton { Text = "Stats", Bounds = new Rectangle(2, 126, 76, 22), Parent = __main_formbasics };
            __main_buttonmenuwnew = new CEnhancedButton { Text = "Weapons", Bounds = new Rectangle(81, 126, 76, 22), Parent = __main_formbasics };
            __main_buttonmenuarmour = new CEnhancedButton { Text = "Armour", Bounds = new Rectangle(160, 126, 76, 22), Parent = __main_formbasics };
            __main_buttonmenuskills = new CEnhancedButton { Text = "Skills", Bounds = new Rectangle(2, 150, 76, 22), Parent = __main_formbasics };
            __main_buttonmenuspells = new CEnhancedButton { Text = "Spells", Bounds = new Rectangle(81, 150, 76, 22), Parent = __main_formbasics };
            __main_buttonmenunotes = new CEnhancedButton { Text = "Notes", Bounds = new Rectangle(160, 150, 76, 22), Parent = __main_formbasics };
            __main_buttonc1 = new CEnhancedButton { Text = "Slot 1", Bounds = new Rectangle(2, 178, 57, 22), Parent = __main_formbasics };
            __main_buttonc2 = new CEnhancedButton { Text = "Slot 2", Bounds = new Rectangle(61, 178, 57, 22), Parent = __main_formbasics };
            __main_buttonc3 = new CEnhancedButton { Text = "Slot 3", Bounds = new Rectangle(120, 178, 57, 22), Parent = __main_formbasics };
            __main_buttonc4 = new CEnhancedButton { Text = "Slot 4", Bounds = new Rectangle(179, 178, 57, 22), Parent = __main_formbasics };
            __main_buttonc5 = new CEnhancedButton { Text = "Slot 5", Bounds = new Rectangle(2, 202, 57, 22), Parent = __main_formbasics };
            __main_buttonc6 = new CEnhancedButton { Text = "Slot 6", Bounds = new Rectangle(61, 202, 57, 22), Parent = __main_formbasics };
            __main_buttonc7 = new CEnhancedButton { Text = "Slot 7", Bounds = new Rectangle(120, 202, 57, 22), Parent = __main_formbasics };
            __main_buttonc8 = new CEnhancedButton { Text = "Slot 8", Bounds = new Rectangle(179, 202, 57, 22), Parent = __main_formbasics };
            __main_buttonrtf = new CEnhancedButton { Text = "Sheet", Bounds = new Rectangle(2, 228, 57, 22), Parent = __main_formbasics };
            __main_buttonexpspell = new CEnhancedButton { Text = "Book HTM", Bounds = new Rectangle(61, 228, 57, 22), Parent = __main_formbasics };
            __main_buttonbook = new CEnhancedButton { Text = "Spellbook", Bounds = new Rectangle(120, 228, 57, 22), Parent = __main_formbasics };
            __main_buttonreset = new CEnhancedButton { Text = "Reset", Bounds = new Rectangle(179, 228, 57, 22), Parent = __main_formbasics };
            __main_label23 = new CEnhancedLabel { Bounds = new Rectangle(2, 252, 234, 16), Parent = __main_formbasics };
            __main_menustats = new CEnhancedMenu { Text = "Stats" };
            __main_menuwnew = new CEnhancedMenu { Text = "Weapons" };
            __main_menuarmour = new CEnhancedMenu { Text = "Armour" };
            __main_menuskills = new CEnhancedMenu { Text = "Skills" };
            __main_menuspells = new CEnhancedMenu { Text = "Spells" };
            __main_menunotes = new CEnhancedMenu { Text = "Notes" };
            __main_menuscreens = new CEnhancedMenu { Text = "Screens" };
            __main_menuscreens.MenuItems.AddRange(new MenuItem[] { __main_menustats, __main_menuwnew, __main_menuarmour, __main_menuskills, __main_menuspells, __main_menunotes });
            __main_menurtf = new CEnhancedMenu { Text = "Character sheet" };
            __main_menuexpspell = new CEnhancedMenu { Text = "Spellbook" };
            __main_menuexportspells = new CEnhancedMenu { Text = "Spell web" };
            __main_menuxtree = new CEnhancedMenu { Text = "Export" };
            __main_menuxtree.MenuItems.AddRange(new MenuItem[] { __main_menurtf, __main_menuexpspell, __main_menuexportspells });
            __main_menuc1 = new CEnhancedMenu { Text = "Slot 1", Checked = true };
            __main_menuc2 = new CEnhancedMenu { Text = "Slot 2" };
            __main_menuc3 = new CEnhancedMenu { Text = "Slot 3" };
            __main_menuc4 = new CEnhancedMenu { Text = "Slot 4" };
            __main_menuc5 = new CEnhancedMenu { Text = "Slot 5" };
            __main_menuc6 = new CEnhancedMenu { Text = "Slot 6" };
            __main_menuc7 = new CEnhancedMenu { Text = "Slot 7" };
            __main_menuc8 = new CEnhancedMenu { Text = "Slot 8" };
            __main_menureset = new CEnhancedMenu { Text = "Reset" };
            __main_menufiles = new CEnhancedMenu { Text = "Files" };
            __main_menufiles.MenuItems.AddRange(new MenuItem[] { __main_menuxtree, __main_menuc1, __main_menuc2, __main_menuc3, __main_menuc4, __main_menuc5, __main_menuc6, __main_menuc7, __main_menuc8, __main_menureset });
            __main_formbasics.Menu = new MainMenu(new MenuItem[] { __main_menuscreens, __main_menufiles });

            string[] scores = new string[23];
            for (int score = 3; score <= 25; score++)
                scores[score - 3] = score.ToString(cul);
            __main_label2 = new CEnhancedLabel { Text = "Str", Bounds = new Rectangle(2, 6, 40, 18), Parent = __main_formstats };
            __main_combostr = new CEnhancedCombo { Bounds = new Rectangle(45, 4, 55, 20), Parent = __main_formstats };
            __main_label3 = new CEnhancedLabel { Text = "Int", Bounds = new Rectangle(2, 30, 40, 18), Parent = __main_formstats };
            __main_comboint = new CEnhancedCombo { Bounds = new Rectangle(45, 28, 55, 20), Parent = __main_formstats };
            __main_label4 = new CEnhancedLabel { Text = "Wis", Bounds = new Rectangle(2, 54, 40, 18), Parent = __main_formstats };
            __main_combowis = new CEnhancedCombo { Bounds = new Rectangle(45, 52, 55, 20), Parent = __main_formstats };
            __main_label5 = new CEnhancedLabel { Text = "Con", Bounds = new Rectangle(2, 78, 40, 18), Parent = __main_formstats };
            __main_combocon = new CEnhancedCombo { Bounds = new Rectangle(45, 76, 55, 20), Parent = __main_formstats };
            __main_label6 = new CEnhancedLabel { Text = "Dex", Bounds = new Rectangle(2, 102, 40, 18), Parent = __main_formstats };
            __main_combodex = new CEnhancedCombo { Bounds = new Rectangle(45, 100, 55, 20), Parent = __main_formstats };
            __main_label7 = new CEnhancedLabel { Text = "Cha", Bounds = new Rectangle(2, 126, 40, 18), Parent = __main_formstats };
            __main_combocha = new CEnhancedCombo { Bounds = new Rectangle(45, 124, 55, 20), Parent = __main_formstats };
            __main_label8 = new CEnhancedLabel { Text = "Mag", Bounds = new Rectangle(2, 150, 40, 18), Parent = __main_formstats };
            __main_combomag = new CEnhancedCombo { Bounds = new Rectangle(45, 148, 55, 20), Parent = __main_formstats };
            foreach (CEnhancedCombo ability in new CEnhancedCombo[] { __main_combostr, __main_comboint, __main_combowis, __main_combocon, __main_combodex, __main_combocha, __main_combomag })
                ability.Items.AddRange(scores);
            __main_label9 = new CEnhancedLabel { Text = "XP", Bounds = new Rectangle(110, 6, 30, 18), Parent = __main_formstats };
            __main_textxp = new CEnhancedTextBox { Bounds = new Rectangle(140, 4, 95, 20), Parent = __main_formstats };
            __main_buttoncalcxp = new CEnhancedButton { Text = "Calc XP", Bounds = new Rectangle(110, 28, 60, 22), Parent = __main_formstats };
            __main_buttonroll = new CEnhancedButton { Text = "Roll", Bounds = new Rectangle(175, 28, 60, 22), Parent = __main_formstats };
            __main_labellevel = new CEnhancedLabel { Bounds = new Rectangle(110, 54, 125, 40), Parent = __main_formstats };
            __main_statresults = new CEnhancedLabel { Bounds = new Rectangle(2, 174, 234, 92), Parent = __main_formstats };

            __main_label15 = new CEnhancedLabel { Text = "Pick armour", Bounds = new Rectangle(2, 6, 80, 18), Parent = __main_formarmour };
            __main_comboboxaceg = new CEnhancedCombo { Bounds = new Rectangle(85, 4, 150, 20), Parent = __main_formarmour };
            __main_comboboxaceg.Items.AddRange(new object[] { "None:10", "Padded:8", "Leather:8", "Studded Leather:7", "Ring Mail:7", "Scale Mail:6", "Chainmail:5", "Banded Mail:4", "Platemail:3" });
            __main_label16 = new CEnhancedLabel { Text = "AC", Bounds = new Rectangle(2, 30, 80, 18), Parent = __main_formarmour };
            __main_comboboxac = new CEnhancedCombo { Bounds = new Rectangle(85, 28, 60, 20), Parent = __main_formarmour };
            __main_comboboxac.Items.AddRange(new object[] { "10", "9", "8", "7", "6", "5", "4", "3", "2", "1", "0", "-1", "-2", "-3", "-4", "-5" });
            __main_labeldexbonus = new CEnhancedLabel { Bounds = new Rectangle(150, 30, 85, 18), Parent = __main_formarmour };
            __main_label21 = new CEnhancedLabel { Text = "Armour worn", Bounds = new Rectangle(2, 54, 80, 18), Parent = __main_formarmour };
            __main_textboxarmour = new CEnhancedTextBox { Bounds = new Rectangle(85, 52, 150, 20), Parent = __main_formarmour };
            __main_labelhp = new CEnhancedLabel { Text = "Hit Points", Bounds = new Rectangle(2, 80, 233, 18), Parent = __main_formarmour };
            __main_numhp = new CEnhancedNumUpDown { Bounds = new Rectangle(85, 100, 60, 20), Parent = __main_formarmour };
            __main_labellochits = new CEnhancedLabel { Bounds = new Rectangle(2, 126, 233, 18), Parent = __main_formarmour };

            __main_label24 = new CEnhancedLabel { Text = "Skill list", Bounds = new Rectangle(2, 2, 115, 16), Parent = __main_formskills };
            __main_listskillsa = new CEnhancedListBox { Bounds = new Rectangle(2, 18, 115, 110), Parent = __main_formskills };
            __main_label25 = new CEnhancedLabel { Text = "Character's skills", Bounds = new Rectangle(121, 2, 115, 16), Parent = __main_formskills };
            __main_listskillsh = new CEnhancedListBox { Bounds = new Rectangle(121, 18, 115, 110), Parent = __main_formskills };
            __main_buttonaddskill = new CEnhancedButton { Text = "Add", Bounds = new Rectangle(2, 130, 115, 22), Parent = __main_formskills };
            __main_buttondelskill = new CEnhancedButton { Text = "Delete", Bounds = new Rectangle(121, 130, 115, 22), Parent = __main_formskills };
            __main_label26 = new CEnhancedLabel { Text = "Other skill", Bounds = new Rectangle(2, 158, 70, 18), Parent = __main_formskills };
            __main_textunskill = new CEnhancedTextBox { Bounds = new Rectangle(75, 156, 115, 20), Parent = __main_formskills };
            __main_buttonunskill = new CEnhancedButton { Text = "Add", Bounds = new Rectangle(194, 155, 42, 22), Parent = __main_formskills };
            __main_labelskilldetails = new CEnhancedLabel { Bounds = new Rectangle(2, 182, 234, 84), Parent = __main_formskills };
            __main_menuclassskills = new CEnhancedMenu { Text = "Add skills for class" };
            __main_formskills.Menu = new MainMenu(new MenuItem[] { __main_menuclassskills });

            __main_label27 = new CEnhancedLabel { Text = "Spell list", Bounds = new Rectangle(2, 6, 60, 18), Parent = __main_formspells };
            __main_combospelltable = new CEnhancedCombo { Bounds = new Rectangle(65, 4, 110, 20), Parent = __main_formspells };
            __main_combospelltable.Items.AddRange(new object[] { "Sorcerer1", "Sorcerer2", "Priest1", "Druid1", "Elemental1", "Illusion1" });
            __main_testspells = new CEnhancedButton { Text = "Test", Bounds = new Rectangle(180, 3, 55, 22), Parent = __main_formspells };
            __main_listboxspellsa = new CEnhancedListBox { Bounds = new Rectangle(2, 28, 115, 110), Parent = __main_formspells };
            __main_listboxspellsh = new CEnhancedListBox { Bounds = new Rectangle(121, 28, 115, 110), Parent = __main_formspells };
            __main_buttonaddspell = new CEnhancedButton { Text = "Add", Bounds = new Rectangle(2, 140, 80, 22), Parent = __main_formspells };
            __main_buttonspellqa = new CEnhancedButton { Text = "?", Bounds = new Rectangle(85, 140, 32, 22), Parent = __main_formspells };
            __main_buttondelspell = new CEnhancedButton { Text = "Delete", Bounds = new Rectangle(121, 140, 80, 22), Parent = __main_formspells };
            __main_buttonspellqh = new CEnhancedButton { Text = "?", Bounds = new Rectangle(204, 140, 32, 22), Parent = __main_formspells };
            __main_label28 = new CEnhancedLabel { Text = "Spell points", Bounds = new Rectangle(2, 170, 80, 18), Parent = __main_formspells };
            __main_numspellpoints = new CEnhancedNumUpDown { Bounds = new Rectangle(85, 168, 60, 20), Parent = __main_formspells };
            __main_labelspellslevel = new CEnhancedLabel { Bounds = new Rectangle(2, 194, 234, 72), Parent = __main_formspells };
            __main_menumagtospell = new CEnhancedMenu { Text = "Magic to spell points" };
            __main_formspells.Menu = new MainMenu(new MenuItem[] { __main_menumagtospell });

            __main_textspelldetail = new CEnhancedTextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Parent = __main_formspelldetail };

            __main_listboxspellbook = new CEnhancedListBox { Bounds = new Rectangle(2, 2, 234, 200), Parent = __main_formspellbook };
            __main_labelspelldetail = new CEnhancedLabel { Bounds = new Rectangle(2, 206, 234, 60), Parent = __main_formspellbook };

            __main_label22 = new CEnhancedLabel { Text = "Tap a slot to change its weapon", Bounds = new Rectangle(2, 2, 234, 16), Parent = __main_formweapongrid };
            __main_panelwpn = new CEnhancedPanel { Bounds = new Rectangle(2, 120, 234, 80), BorderStyle = BorderStyle.FixedSingle, Parent = __main_formweapongrid };
            __main_label30 = new CEnhancedLabel { Text = "Weapon", Bounds = new Rectangle(2, 4, 50, 18), Parent = __main_panelwpn };
            __main_comboboxwpn = new CEnhancedCombo { Bounds = new Rectangle(55, 2, 172, 20), Parent = __main_panelwpn };
            __main_comboboxwpn.Items.AddRange(new object[] { "None", "SMALL", "Dagger", "Short Sword", "Short Bow", "MEDIUM", "Long Sword", "Mace", "Katana", "Katana (I)", "LARGE", "Two-Handed Sword", "Halberd" });
            __main_label32 = new CEnhancedLabel { Text = "Note", Bounds = new Rectangle(2, 28, 50, 18), Parent = __main_panelwpn };
            __main_textboxwpnnote = new CEnhancedTextBox { Bounds = new Rectangle(55, 26, 172, 20), Parent = __main_panelwpn };
            __main_buttonwpndone = new CEnhancedButton { Text = "Done", Bounds = new Rectangle(55, 50, 80, 22), Parent = __main_panelwpn };
            __main_buttonwpncancel = new CEnhancedButton { Text = "Cancel", Bounds = new Rectangle(140, 50, 80, 22), Parent = __main_panelwpn };
            __main_tablewpn = new CEnhancedTable { Bounds = new Rectangle(2, 20, 234, 180), Parent = __main_formweapongrid };
            __main_panelwpn.BringToFront();
            __main_labelsti = new CEnhancedLabel { Bounds = new Rectangle(2, 204, 115, 18), Parent = __main_formweapongrid };
            __main_labeldodge = new CEnhancedLabel { Bounds = new Rectangle(121, 204, 115, 18), Parent = __main_formweapongrid };
            __main_label31 = new CEnhancedLabel { Text = "Note tags: XL extra large, +N magic,", Bounds = new Rectangle(2, 226, 234, 14), Parent = __main_formweapongrid };
            __main_label33 = new CEnhancedLabel { Text = "NP not proficient.", Bounds = new Rectangle(2, 240, 234, 14), Parent = __main_formweapongrid };
            __main_label34 = new CEnhancedLabel { Text = "Att attacks@to hit, parries@%", Bounds = new Rectangle(2, 254, 234, 14), Parent = __main_formweapongrid };
            __main_menuclassweapons = new CEnhancedMenu { Text = "Display weapons for class" };
            __main_formweapongrid.Menu = new MainMenu(new MenuItem[] { __main_menuclassweapons });

            __main_label12 = new CEnhancedLabel { Text = "Description", Bounds = new Rectangle(2, 2, 234, 14), Parent = __main_formnotes };
            __main_textboxdesc = new CEnhancedTextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(2, 16, 234, 50), Parent = __main_formnotes };
            __main_label13 = new CEnhancedLabel { Text = "Equipment", Bounds = new Rectangle(2, 68, 234, 14), Parent = __main_formnotes };
            __main_textboxequip = new CEnhancedTextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(2, 82, 234, 50), Parent = __main_formnotes };
            __main_label14 = new CEnhancedLabel { Text = "Items", Bounds = new Rectangle(2, 134, 234, 14), Parent = __main_formnotes };
            __main_textboxitems = new CEnhancedTextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(2, 148, 234, 50), Parent = __main_formnotes };
            __main_label20 = new CEnhancedLabel { Text = "Languages", Bounds = new Rectangle(2, 200, 234, 14), Parent = __main_formnotes };
            __main_textboxlangs = new CEnhancedTextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(2, 214, 234, 52), Parent = __main_formnotes };

            __main_label29 = new CEnhancedLabel { Text = "Choose a template", Bounds = new Rectangle(2, 2, 234, 16), Parent = __main_formtemplates };
            __main_listboxtemplates = new CEnhancedListBox { Bounds = new Rectangle(2, 20, 234, 200), Parent = __main_formtemplates };
            __main_buttonoktemplate = new CEnhancedButton { Text = "OK", Bounds = new Rectangle(80, 226, 80, 24), Parent = __main_formtemplates };

            foreach (FieldInfo control in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (control.Name.StartsWith("__main_"))
                    htControls.Add(control.Name, control.GetValue(this));
            }
            foreach (MethodInfo sub in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                int cut = sub.Name.LastIndexOf('_');
                if (sub.Name.StartsWith("__main_") && htControls.ContainsKey(sub.Name.Substring(0, cut)))
                    AddRuntimeEvent(sub.Name.Substring(0, cut), sub.Name.Substring(cut + 1), sub.Name);
            }
        }

        private string __main_menuc4_click()
        {

            try
            {
                __main_buttonsave_click();
                __main_menuc1.Checked = false;
                __main_menuc2.Checked = false;
                __main_menuc3.Checked = false;
                __main_menuc4.Checked = true;
                __main_menuc5.Checked = false;
                __main_menuc6.Checked = false;
                __main_menuc7.Checked = false;
                __main_menuc8.Checked = false;
				__main_buttonload_click();

                return "";
            }
            catch (System.Exception e)
            {
                ShowError(e, "_main_menuc4_click");
                return "";
            }
        }

        private string __main_combospelltable_selectionchanged(string var__main_index, string var__main_value)
        {
            string fileName = "";
            string counterText = "";
            string line = "";
            string rawLine = "";

            double limit, counter;

            try
            {
                __main_listboxspellsa.Items.Clear();
                fileName = var__main_value + ".gcs";
                htStreams.Add("_main_c2", new CStreamReader(System.IO.Path.Combine(b4pdir, fileName), System.Text.Encoding.UTF8));
                counterText = "1";
                for (limit = 1000, counter = counterText == "" ? 0 : double.Parse(counterText, cul); counter <= limit; )
                {
                    rawLine = ((System.IO.StreamReader)(htStreams["_main_c2"])).ReadLine();
                    line = rawLine == null ? ("@eof@") : (rawLine);
                    if (LCompareEqual(line, "@eof@"))
                    {
                        break;
                    }
                    line = line + " (" + Other.SubString(var__main_value, (0), (2));
                    line = line + Other.SubString(var__main_value, (int)((var__main_value).Length - (1)), (1));
                    line = line + ")";
                    __main_listboxspellsa.Items.Add(line);
                    counter = counter + 1; counterText = counter.ToString(cul);
                }
                if (htStreams.Contains("_main_c2"))
                {
                    ((IStream)(htStreams["_main_c2"])).Close();
                    htStreams.Remove("_main_c2");
                    System.GC.Collect();
                }
                __main_dispspellslevel();

                return "";
            }
            catch (System.Exception e)
            {
                ShowError(e, "_main_combospelltable_selectionchanged");
                return "";

            }
        }
    }
}
