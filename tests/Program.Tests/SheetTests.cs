/*
 * Checks how the sheet recalculates as abilities, class, XP, armour, race, skills and notes
 * change, reading results back from labels, combos and lists by control name. Each test is one
 * Run.Fresh, so it starts with no saved characters and fails on any error report. Sixes is swapped
 * in for the program's private random source through reflection, so a roll gives a fixed result.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using Xunit;

namespace Program.Tests
{
	public class SheetTests
	{
		/// <summary>
		/// Only Next(int, int) is overridden, and it returns the highest value allowed, so Next(1,
		/// 7) gives 6. Other Random methods are unchanged.
		/// </summary>
		private class Sixes : Random
		{
			public override int Next(int minValue, int maxValue)
			{
				return maxValue - 1;
			}
		}

		[Fact]
		public void AbilityChoiceRecalculatesTheSheet()
		{
			Run.Fresh(run =>
			{
				// Dex 16 here gives the -2 bonus that ArmourPickOffersAcWithDex also relies on.
				run.Scores(18, 15, 15, 16, 16, 16, 15);
				string results = run.Text("statresults");
				Assert.StartsWith("+1 to hit, +2 damage, +1 missile, -2 AC, +2 HP, SysShk: 85% ResSrv: 90% fight for 17 rounds, +1 Init,  Classes: ", results);
				Assert.EndsWith("Archer, Assassin, Barbarian, Druid, Fighter, Paladin, Priest, Ranger, Rider, Sorcerer, Sword Cultist, Thief, ", results);
				Assert.Equal("Level: 1 next at: 2,000", run.Text("labellevel"));
				Assert.Equal("Dex Bonus: -2", run.Text("labeldexbonus"));
				Assert.Equal("Locations: 2/8/6/2/3", run.Text("labellochits"));
				Assert.Equal("-", run.Text("labelsti"));
				Assert.Equal("Dodge: 37%", run.Text("labeldodge"));
			});
		}

		[Fact]
		public void RollShowsEachScoreAsRolled()
		{
			Run.Fresh(run =>
			{
				run.Click("menustats");
				// The rnd field is replaced before buttonroll, so each call the program makes to
				// Next(int, int) through it takes the top value. Every score is then expected to
				// read 18.
				typeof(b4p).GetField("rnd", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(run.App, new Sixes());
				run.Click("buttonroll");
				foreach (string combo in new[] { "combostr", "comboint", "combowis", "combocon", "combodex", "combocha", "combomag" })
					Assert.Equal("18", run.Text(combo));
				Assert.StartsWith("+1 to hit, +2 damage", run.Text("statresults"));
			});
		}

		[Fact]
		public void ClassChoiceSetsHitDiceAndWarns()
		{
			Run.Fresh(run =>
			{
				// With the fresh scores, Fighter is refused with a warning, yet its d12 hit dice
				// are still shown.
				Assert.Equal(new[] { "You don't qualify for that class!" }, run.Said(() => run.SelectText("comboclass", "Fighter")));
				Assert.Equal("Hit Points (d12 hit dice+0/level)", run.Text("labelhp"));
				run.Scores(13, 13, 13, 16, 13, 13, 15);
				// No warning is expected once these scores are set.
				Assert.Empty(run.Said(() => run.SelectText("comboclass", "Sorcerer")));
				Assert.Equal("Hit Points (d6 hit dice+2/level)", run.Text("labelhp"));
				// 2500 XP is exactly the Sorcerer's first threshold, which gives level 2. On the
				// fresh sheet in XpTableBoundaries, that threshold is 2,000 instead.
				run.Xp("2500");
				Assert.Equal("Level: 2 next at: 5,000", run.Text("labellevel"));
			});
		}

		[Fact]
		public void XpSetsLevelAndAddsClassSkills()
		{
			Run.Fresh(run =>
			{
				// Only five scores are set, so Cha and Mag keep their fresh values.
				run.Scores(13, 13, 13, 13, 15);
				run.SelectText("comboclass", "Thief");
				run.Click("buttonmenustats");
				// XP is typed without clicking buttoncalcxp, so only closing the form can
				// recalculate it. The stub hides a form that is not the main one instead of
				// closing it, which is why formstats can still be checked as not visible.
				run.Get<TextBox>("textxp").Text = "110000";
				run.Get<CEnhancedForm>("formstats").close();
				Assert.Equal("Level: 9 next at: 160,000", run.Text("labellevel"));
				Assert.Contains("Backstab x5", run.Items("listskillsh"));
				Assert.Contains("Pick Locks", run.Items("listskillsh"));
				Assert.False(run.Get<Form>("formstats").Visible);
				// Lowering the XP must lower the level and bring the Backstab multiplier down from
				// x5 to x3.
				run.Xp("5000");
				Assert.Equal("Level: 4 next at: 10,000", run.Text("labellevel"));
				Assert.Contains("Backstab x3", run.Items("listskillsh"));
			});
		}

		[Fact]
		public void ArmourPickOffersAcWithDex()
		{
			Run.Fresh(run =>
			{
				run.Scores(13, 13, 13, 13, 16);
				// Answering No declines the offered AC. Leather 8 with the Dex 16 bonus of -2
				// offers AC6, and both the AC and the armour stay as they were.
				run.Answer = text => "No";
				Assert.Equal(new[] { "Accept AC6 as your AC?" }, run.Said(() => run.SelectText("comboboxaceg", "Leather:8")));
				Assert.Equal("10", run.Text("comboboxac"));
				Assert.Equal("None", run.Text("textboxarmour"));
				run.Answer = text => null;
				// With the default answer, the offer is taken: Chainmail 5 less 2 gives AC 3.
				run.SelectText("comboboxaceg", "Chainmail:5");
				Assert.Equal("3", run.Text("comboboxac"));
				Assert.Equal("Chainmail", run.Text("textboxarmour"));
				run.Get<NumericUpDown>("numhp").Value = 40;
				Assert.Equal("Locations: 6/32/24/8/10", run.Text("labellochits"));
			});
		}

		[Fact]
		public void SkillsAddDeleteUnlistedAndDetails()
		{
			Run.Fresh(run =>
			{
				run.Click("menuskills");
				// Adding with nothing selected must warn and add nothing.
				Assert.Equal(new[] { "Select a skill to add first!" }, run.Said(() => run.Click("buttonaddskill")));
				run.SelectText("listskillsa", "Pick Locks");
				run.Click("buttonaddskill");
				run.SelectText("listskillsa", "Climbing");
				run.Click("buttonaddskill");
				// Adding Climbing a second time warns, and the held list stays sorted.
				Assert.Equal(new[] { "Skill already added!" }, run.Said(() => run.Click("buttonaddskill")));
				Assert.Equal(new[] { "Climbing", "Pick Locks" }, run.Items("listskillsh"));
				Assert.Equal("Climbing 31%, Pick Locks 31%", run.Text("labelskilldetails"));
				run.SelectText("listskillsh", "Climbing");
				run.Click("buttondelskill");
				Assert.Equal(new[] { "Pick Locks" }, run.Items("listskillsh"));
				// A typed skill that is not in the list is kept with no percentage.
				// menuclassskills must then add Concealment Rural and sort it in with the rest.
				run.Get<TextBox>("textunskill").Text = "Juggling";
				run.Click("buttonunskill");
				run.Click("menuclassskills");
				Assert.Equal(new[] { "Concealment Rural", "Juggling", "Pick Locks" }, run.Items("listskillsh"));
				Assert.Equal("Concealment Rural 18%, Juggling, Pick Locks 31%", run.Text("labelskilldetails"));
			});
		}

		[Fact]
		public void NotesKeepTheirTexts()
		{
			Run.Fresh(run =>
			{
				run.Click("buttonmenunotes");
				// Opening the notes makes formnotes the shown form, and its description starts out
				// with the fresh default text.
				Assert.Same(run.Get<CEnhancedForm>("formnotes"), run.App.shownForm);
				Assert.Equal("Hair and eyes, probably", run.Text("textboxdesc"));
				run.Get<TextBox>("textboxdesc").Text = "Tall\r\nGrey eyes";
				run.Get<TextBox>("textboxequip").Text = "Rope";
				run.Get<TextBox>("textboxitems").Text = "Ring";
				run.Get<TextBox>("textboxlangs").Text = "Elvish";
				// Clicking the first slot's menu entry must leave all four note texts as typed.
				run.Click("menuc1");
				Assert.Equal("Tall\r\nGrey eyes", run.Text("textboxdesc"));
				Assert.Equal("Rope", run.Text("textboxequip"));
				Assert.Equal("Ring", run.Text("textboxitems"));
				Assert.Equal("Elvish", run.Text("textboxlangs"));
			});
		}

		[Fact]
		public void ScreenButtonsOpenTheirScreens()
		{
			Run.Fresh(run =>
			{
				foreach (string screen in new[] { "stats", "wnew", "armour", "skills", "spells", "notes" })
				{
					run.Click("buttonmenu" + screen);
					// Each screen's form is "form" plus the screen's name, except wnew, whose form
					// is formweapongrid.
					string form = screen == "wnew" ? "formweapongrid" : "form" + screen;
					Assert.Same(run.Get<CEnhancedForm>(form), run.App.shownForm);
					Assert.True(run.App.shownForm.Visible);
				}
			});
		}

		[Fact]
		public void XpTableBoundaries()
		{
			Run.Fresh(run =>
			{
				run.Click("menustats");
				TextBox xp = run.Get<TextBox>("textxp");
				// Each pair holds the XP typed and the level label expected. 1999 is still level 1
				// and 2000 reaches level 2; past the top level, the next-at value is empty.
				foreach (var step in new[] { Tuple.Create("0", "Level: 1 next at: 2,000"), Tuple.Create("1999", "Level: 1 next at: 2,000"), Tuple.Create("2000", "Level: 2 next at: 4,000"), Tuple.Create("250000", "Level: 9 next at: 500,000"), Tuple.Create("99000000", "Level: 9 next at: ") })
				{
					xp.Text = step.Item1;
					run.Click("buttoncalcxp");
					Assert.Equal(step.Item2, run.Text("labellevel"));
				}
			});
		}

		[Fact]
		public void ClassQualificationTable()
		{
			Run.Fresh(run =>
			{
				string[] classes = { "Archer", "Assassin", "Barbarian", "Battlemage", "Druid", "Fighter", "Martial Artist", "Paladin", "Priest", "Ranger", "Rider", "Sorcerer", "Sword Cultist", "Thief" };
				run.Scores(12, 12, 12, 12, 12, 12, 12);
				// With all scores at twelve, every class is refused. A ComboBox raises
				// SelectedIndexChanged only when the index changes, so a repeated pick would give
				// no message. The picks therefore run in reverse, then forward from the second
				// class and back to Archer, so that each pick differs from the one before.
				foreach (string name in Enumerable.Reverse(classes))
					Assert.Equal(new[] { "You don't qualify for that class!" }, run.Said(() => run.SelectText("comboclass", name)));
				// statresults must then list no classes at all.
				Assert.EndsWith("Classes: ", run.Text("statresults"));
				run.Scores(15, 16, 15, 14, 15, 16, 15);
				foreach (string name in classes.Skip(1).Concat(new[] { "Archer" }))
					Assert.Empty(run.Said(() => run.SelectText("comboclass", name)));
				run.Scores(15, 15, 13, 13, 14, 15, 14);
				// Only these four classes should qualify with the last set of scores.
				Assert.EndsWith("Classes: Archer, Druid, Fighter, Rider, ", run.Text("statresults"));
			});
		}

		[Fact]
		public void SkillFormulasAndTwoHandedAttacks()
		{
			Run.Fresh(run =>
			{
				run.Click("menustats");
				run.Click("menuskills");
				run.SelectText("comboclass", "Fighter");
				run.Scores(14, 16, 12, 13, 15, 10, 13);
				run.Get<TextBox>("textxp").Text = "64000";
				run.Click("buttoncalcxp");
				foreach (string skill in new[] { "Animal Training", "Disguise", "Flee", "Survival", "Swimming", "Two-Handed Fighting" })
				{
					run.Get<TextBox>("textunskill").Text = skill;
					run.Click("buttonunskill");
				}
				run.Click("buttondelskill");
				// At 64000 XP, Swimming shows an empty percentage and Two-Handed Fighting adds one
				// attack. At 0 XP the extra attack must be gone.
				Assert.Equal("Animal Training 55%, Disguise 61%, Flee 80%, Survival 65%, Swimming , Two-Handed Fighting (+1 attacks)", run.Text("labelskilldetails"));
				run.Get<TextBox>("textxp").Text = "0";
				run.Click("buttoncalcxp");
				Assert.EndsWith("Two-Handed Fighting", run.Text("labelskilldetails"));
			});
		}

		[Fact]
		public void VampyreRace()
		{
			Run.Fresh(run =>
			{
				run.Click("menustats");
				run.Get<TextBox>("textboxrace").Text = "Vampyre";
				run.Click("buttoncalcxp");
				// buttoncalcxp must also apply the race: Vampyre sets Cha to 16 and adds Bat Form.
				Assert.Equal("16", run.Text("combocha"));
				Assert.Contains("Bat Form, 3/day", run.Items("listskillsh"));
				Assert.DoesNotContain("Wraithform, 3/day, 1 turn/level", run.Items("listskillsh"));
				run.Get<TextBox>("textxp").Text = "125000";
				run.Click("buttoncalcxp");
				run.Click("buttoncalcxp");
				Assert.Contains("Wraithform, 3/day, 1 turn/level", run.Items("listskillsh"));
				run.Get<TextBox>("textboxrace").Text = "Human";
				// Index 7 is Cha 10, which is 7 plus 3. With the race now Human, the value must
				// stay as selected.
				run.Select("combocha", 7);
				Assert.Equal("10", run.Text("combocha"));
			});
		}
	}
}
