/*
 * Checks the eight character slots. Switching slots saves the slot being left, loads the one
 * chosen and colours the basics form for that slot. Closing the program saves the current slot and
 * records it for the next start. Several tests chain Runs after a single Run.Clean, so the files
 * one run writes are what the next run loads. Snapshot gathers every field, both lists and the
 * weapon grid as text, so that a save and a load can be compared whole.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
	public class SlotTests
	{
		/// <summary>
		/// These are control names read through Run.Text, and Snapshot compares their texts in this
		/// order.
		/// </summary>
		private static readonly string[] Fields = { "textname", "combostr", "comboint", "combowis", "combocon", "combodex", "combocha", "combomag", "comboclass", "textxp", "textboxrace", "comboboxac", "textboxarmour", "numhp", "textboxparental", "textboxage", "textboxcreated", "textboxlangs", "numspellpoints", "textboxoc", "textboxdesc", "textboxequip", "textboxitems" };

		private static List<string> Snapshot(Run run)
		{
			List<string> values = Fields.Select(run.Text).ToList();
			values.AddRange(run.Items("listskillsh"));
			values.AddRange(run.Items("listboxspellsh"));
			run.Click("menuwnew");
			// Each grid row becomes "Name/Note", for example "Mace/+1".
			values.AddRange(run.Get<DataGridView>("tablewpn").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value + "/" + r.Cells["Note"].Value));
			return values;
		}

		private static bool[] Checks(Run run)
		{
			// The ticks of menuc1 to menuc8, as indexes 0 to 7.
			return Enumerable.Range(1, 8).Select(n => run.Get<MenuItem>("menuc" + n).Checked).ToArray();
		}

		[Fact]
		public void SwitchingSlotsSavesLoadsAndColours()
		{
			Run.Clean();
			Run result = new Run().Start(run =>
			{
				run.Get<TextBox>("textname").Text = "Aragorn";
				// Leaving slot 1 for empty slot 2 asks before resetting it. Slot 1 keeps Aragorn
				// in both its menu text and its button.
				Assert.Equal(new[] { "Reset Blank character, are you really sure?", "Character reset" }, run.Said(() => run.Click("menuc2")));
				Assert.Equal(new[] { false, true, false, false, false, false, false, false }, Checks(run));
				Assert.Equal(Color.Cyan.ToArgb(), run.Get<Form>("formbasics").BackColor.ToArgb());
				Assert.Equal("Blankety Blank", run.Text("textname"));
				Assert.Equal("Aragorn", run.Get<MenuItem>("menuc1").Text);
				Assert.Equal("Aragorn", run.Text("buttonc1"));
				Assert.Equal("Blankety Blank", run.Text("buttonc2"));
				run.Click("buttonc1");
				Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Checks(run));
				// Each slot has its own background colour for formbasics; slot 2's is cyan.
				Assert.Equal(Color.FromArgb(-3750970).ToArgb(), run.Get<Form>("formbasics").BackColor.ToArgb());
				Assert.Equal("Aragorn", run.Text("textname"));
				run.Click("buttonc8");
				Assert.Equal(Color.FromArgb(-23040).ToArgb(), run.Get<Form>("formbasics").BackColor.ToArgb());
			});
			Assert.Empty(result.Errors());
			// A new run without Clean must come back on slot 8, with the slot names it saved.
			new Run().Start(run =>
			{
				Assert.True(run.Get<MenuItem>("menuc8").Checked);
				Assert.Equal("Aragorn", run.Get<MenuItem>("menuc1").Text);
				Assert.Equal("Blankety Blank", run.Text("buttonc2"));
				// A slot that was never used keeps the caption "Slot 3".
				Assert.Equal("Slot 3", run.Text("buttonc3"));
			});
		}

		[Fact]
		public void SaveAndLoadKeepEveryField()
		{
			Run.Clean();
			List<string> before = null;
			Run result = new Run().Start(run =>
			{
				run.Get<TextBox>("textname").Text = "Mira";
				// Str 9 selects index 6 and Mag 18 selects index 15.
				run.Scores(9, 17, 16, 12, 15, 11, 18);
				run.SelectText("comboclass", "Sorcerer");
				run.Get<TextBox>("textxp").Text = "5000";
				run.Get<TextBox>("textboxrace").Text = "Elf";
				run.SelectText("comboboxac", "7");
				run.Get<TextBox>("textboxarmour").Text = "Robes";
				run.Get<NumericUpDown>("numhp").Value = 23;
				run.Get<TextBox>("textboxparental").Text = "Sam";
				run.Get<TextBox>("textboxage").Text = "130";
				run.Get<TextBox>("textboxlangs").Text = "Elvish, Common";
				run.Get<NumericUpDown>("numspellpoints").Value = 6;
				run.Get<TextBox>("textboxoc").Text = "Wizard";
				run.Get<TextBox>("textboxdesc").Text = "Silver hair\r\nGreen eyes";
				run.Get<TextBox>("textboxequip").Text = "Staff";
				run.Get<TextBox>("textboxitems").Text = "Wand";
				run.Click("menuskills");
				run.SelectText("listskillsa", "Evaluate");
				run.Click("buttonaddskill");
				run.AddSpell("Sorcerer1", "Sleep (So1)");
				// Rows 0 and 7 both get the note "+1", and Mace in row 7 must survive the round
				// trip.
				run.Equip(0, "Dagger", "+1");
				run.Equip(7, "Mace", "+1");
				before = Snapshot(run);
				// Leaving slot 1 and coming back must give the same snapshot, and so must a new
				// run.
				run.Click("buttonc2");
				run.Click("buttonc1");
				Assert.Equal(before, Snapshot(run));
			});
			Assert.Empty(result.Errors());
			Assert.Contains("Mace/+1", before);
			new Run().Start(run => Assert.Equal(before, Snapshot(run)));
		}

		[Fact]
		public void ClosingTheSheetSavesTheLastSlot()
		{
			Run.Clean();
			// There are two steps: first the switch to slot 3, then the name. Closing after the
			// last step must save the name into slot 3 and write 3 as the first line of
			// LastChar.gcx.
			new Run().Start(run => run.Click("menuc3"), run => run.Get<TextBox>("textname").Text = "Closing");
			Assert.Equal("3", File.ReadAllLines(Run.PathOf("LastChar.gcx"))[0]);
			new Run().Start(run =>
			{
				Assert.True(run.Get<MenuItem>("menuc3").Checked);
				Assert.Equal("Closing", run.Text("textname"));
				Assert.Equal("Closing", run.Text("buttonc3"));
			});
		}

		[Fact]
		public void ResetAsksFirst()
		{
			Run.Clean();
			Run result = new Run().Start(run =>
			{
				run.Get<TextBox>("textname").Text = "Keep";
				run.Get<TextBox>("textboxrace").Text = "Dwarf";
				run.Answer = text => "No";
				Assert.Equal(new[] { "Reset Keep, are you really sure?" }, run.Said(() => run.Click("menureset")));
				Assert.Equal("Dwarf", run.Text("textboxrace"));
				run.Answer = text => null;
				// The default answer confirms, and buttonreset restores the defaults, including
				// today's date in dd/MM/yyyy form.
				Assert.Contains("Character reset", run.Said(() => run.Click("buttonreset")));
				Assert.Equal("Blankety Blank", run.Text("textname"));
				Assert.Equal("Human", run.Text("textboxrace"));
				Assert.Equal("13", run.Text("combostr"));
				Assert.Equal("Common", run.Text("textboxlangs"));
				Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), run.Text("textboxcreated"));
			});
			Assert.Empty(result.Errors());
			// The reset character is saved to char1.gcc, with its name on the first line.
			Assert.Equal("Blankety Blank", File.ReadAllLines(Run.PathOf("characters/char1.gcc"))[0]);
		}

		[Fact]
		public void ErrorReportContinuesOrEnds()
		{
			Run.Clean();
			// A run with no steps, used only so that char1.gcc gets written.
			new Run().Start();
			string[] lines = File.ReadAllLines(Run.PathOf("characters/char1.gcc"));
			// A copy cut to its first 13 lines makes loading slot 2 fail.
			File.WriteAllLines(Run.PathOf("characters/char2.gcc"), lines.Take(13));
			bool wentOn = false;
			// The error report ends in "Continue?". The default first button goes on, so the
			// second step runs and slot 1 still loads.
			Run result = new Run().Start(run => run.Click("menuc2"), run =>
			{
				wentOn = true;
				Assert.True(run.MenusEnabled());
				run.Click("buttonc1");
				Assert.Equal("Blankety Blank", run.Text("textname"));
			});
			Assert.True(wentOn);
			Assert.Single(result.Errors());
			Assert.StartsWith("An error occurred on sub _main_buttonload_click.", result.Errors()[0]);
			Assert.EndsWith("Continue?", result.Errors()[0]);

			// The next start is set to slot 1, with slot 3 also cut short.
			File.WriteAllText(Run.PathOf("LastChar.gcx"), "1\n");
			File.WriteAllLines(Run.PathOf("characters/char3.gcc"), lines.Take(13));
			wentOn = false;
			// Answering No to the error report ends the program, so the second step never runs and
			// exactly one report is recorded.
			Run ended = new Run { Answer = text => text.StartsWith("An error") ? "No" : null };
			ended.Start(run => run.Click("menuc3"), run => wentOn = true);
			Assert.False(wentOn);
			Assert.Single(ended.Errors());
		}

		[Fact]
		public void CharacterFileLayout()
		{
			Run.Clean();
			new Run().Start(run => run.Get<TextBox>("textboxoc").Text = "Hero");
			List<string> lines = File.ReadAllLines(Run.PathOf("characters/char1.gcc")).ToList();
			// The saved file has 52 lines: index 37 holds "wpns-7-9" and index 47 holds the text
			// of textboxoc.
			Assert.Equal(52, lines.Count);
			Assert.Equal("wpns-7-9", lines[37]);
			Assert.Equal("Hero", lines[47]);
			// Index 34 is overwritten with the ticks of a fixed date, which must load as that date
			// in dd/MM/yyyy form. With ten lines removed from index 37 and the spells file
			// deleted, the shorter file must still load with no error, an empty textboxoc and no
			// spells.
			lines[34] = new DateTime(2001, 2, 3).Ticks.ToString();
			lines.RemoveRange(37, 10);
			File.WriteAllLines(Run.PathOf("characters/char1.gcc"), lines);
			File.Delete(Run.PathOf("characters/char1 spells.gcc"));
			Run result = new Run().Start(run =>
			{
				Assert.Equal("03/02/2001", run.Text("textboxcreated"));
				Assert.Equal("", run.Text("textboxoc"));
				Assert.Empty(run.Items("listboxspellsh"));
			});
			Assert.Empty(result.Errors());
		}
	}
}
