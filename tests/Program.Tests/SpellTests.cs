/*
 * Drives the spell screens through xUnit facts that each start from Run.Fresh with the spells menu
 * clicked. The facts pick spells from tables, add and delete them, look up details, convert magic
 * to spell points, list the spellbook and check spells per level by class, score and XP. Two facts
 * move a spell file aside through Without to check the "not found" messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Program.Tests
{
	public class SpellTests
	{
		// Runs the action while the named spell file is away.
		private static void Without(string spell, Action act)
		{
			// The file is renamed to a ".away" name rather than deleted, so the same rename can
			// bring it back unchanged.
			string file = Run.PathOf("spells/" + spell + ".gcl");
			File.Move(file, file + ".away");
			try
			{
				act();
			}
			finally
			{
				// Runs in finally so the file returns even when an assertion inside act fails;
				// otherwise later facts would find the spell missing.
				File.Move(file + ".away", file);
			}
		}

		[Fact]
		public void ChooseAddAndDeleteSpells()
		{
			Run.Fresh(run => run.Click("buttonmenuspells"), run =>
			{
				run.SelectText("combospelltable", "Sorcerer1");
				Assert.Equal(new[] { "Charm Person (So1)", "Magic Missile (So1)", "Sleep (So1)", "Tenser's Floating Disc (So1)" }, run.Items("listboxspellsa"));
				// Nothing is selected yet in listboxspellsa, so the add click only gives this
				// message.
				Assert.Equal(new[] { "Select a spell to add first!" }, run.Said(() => run.Click("buttonaddspell")));
				run.SelectText("listboxspellsa", "Sleep (So1)");
				run.Click("buttonaddspell");
				// Sleep is still selected and already in the chosen list, so a second add is
				// refused instead of giving a duplicate.
				Assert.Equal(new[] { "Spell already added!" }, run.Said(() => run.Click("buttonaddspell")));
				run.SelectText("combospelltable", "Illusion1");
				run.SelectText("listboxspellsa", "Blur (Il1)");
				run.Click("buttonaddspell");
				// Blur comes before Sleep although Sleep was added first.
				Assert.Equal(new[] { "Blur (Il1)", "Sleep (So1)" }, run.Items("listboxspellsh"));
				// Delete with no selection in listboxspellsh gives the same message as add.
				Assert.Equal(new[] { "Select a spell to add first!" }, run.Said(() => run.Click("buttondelspell")));
				run.SelectText("listboxspellsh", "Blur (Il1)");
				run.Click("buttondelspell");
				Assert.Equal(new[] { "Sleep (So1)" }, run.Items("listboxspellsh"));
			});
		}

		[Fact]
		public void SpellDetails()
		{
			Run.Fresh(run => run.Click("buttonmenuspells"), run =>
			{
				Assert.Equal(new[] { "Select a spell for details lookup!" }, run.Said(() => run.Click("buttonspellqa")));
				Assert.Equal(new[] { "Select a spell for details lookup!" }, run.Said(() => run.Click("buttonspellqh")));
				run.SelectText("combospelltable", "Priest1");
				run.SelectText("listboxspellsa", "Bless (Pr1)");
				run.Click("buttonspellqa");
				// The quick look from listboxspellsa shows formspelldetail, and its text must
				// equal the spell file's contents.
				Assert.Same(run.Get<CEnhancedForm>("formspelldetail"), run.App.shownForm);
				Assert.Equal(File.ReadAllText(Run.PathOf("spells/Bless.gcl")), run.Text("textspelldetail"));
				run.Click("buttonaddspell");
				run.Click("menuspells");
				run.Select("listboxspellsh", 0);
				// The same lookup from the chosen list reports the missing file with a backslash
				// path while Bless.gcl is away.
				Without("Bless", () => Assert.Equal(new[] { "File spells\\Bless.gcl not found" }, run.Said(() => run.Click("buttonspellqh"))));
			});
		}

		[Fact]
		public void MagicToSpellPointsAndTestSpells()
		{
			Run.Fresh(run => run.Click("buttonmenuspells"), run =>
			{
				// Only the seventh score is 17, and menumagtospell turns it into exactly 17 spell
				// points.
				run.Scores(13, 13, 13, 13, 13, 13, 17);
				run.Click("menumagtospell");
				Assert.Equal(17m, run.Get<NumericUpDown>("numspellpoints").Value);
				run.Click("testspells");
				// With every spell file present, testspells leaves temp.txt empty.
				Assert.Equal("", File.ReadAllText(Run.PathOf("temp.txt")));
				Without("Web", () => run.Click("testspells"));
				// With Web.gcl away, temp.txt holds one line naming the file and the table that
				// lists it.
				Assert.Equal(new[] { "File spells\\Web.gcl not found Sorcerer2" }, File.ReadAllLines(Run.PathOf("temp.txt")));
			});
		}

		[Fact]
		public void SpellbookListsEverySpellTagged()
		{
			Run.Fresh(run => run.Click("buttonmenuspells"), run =>
			{
				run.Click("buttonbook");
				Assert.Same(run.Get<CEnhancedForm>("formspellbook"), run.App.shownForm);
				List<string> book = run.Items("listboxspellbook");
				// Seventeen entries, from Charm Person first to Phantasmal Force last, with spells
				// from several tables in between.
				Assert.Equal(17, book.Count);
				Assert.Equal("Charm Person (So1)", book[0]);
				Assert.Contains("Web (So2)", book);
				Assert.Contains("Goodberry (Dr1)", book);
				Assert.Contains("Gust of Wind (El1)", book);
				Assert.Equal("Phantasmal Force (Il1)", book[16]);
				run.Click("buttonbook");
				// A second click on buttonbook must not add the entries again.
				Assert.Equal(17, run.Items("listboxspellbook").Count);
			});
		}

		[Fact]
		public void SpellsPerLevelByClassAndScore()
		{
			Run.Fresh(run => run.Click("buttonmenuspells"), run =>
			{
				run.SelectText("comboclass", "Sorcerer");
				var cases = new[]
				{
					Tuple.Create("Sorcerer", 13, "0", "Spells: L1: 1"),
					Tuple.Create("Sorcerer", 16, "0", "Spells: L1: 1+2"),
					Tuple.Create("Sorcerer", 18, "5000", "Spells: L1: 2+3 L2: 1+3"),
					Tuple.Create("Sorcerer", 22, "0", "Spells: L1: 1+4"),
					Tuple.Create("Sorcerer", 25, "0", "Spells: L1: 1+4"),
					Tuple.Create("Battlemage", 17, "0", "Spells: L1: 1+3"),
					Tuple.Create("Priest", 16, "0", "Spells: L1: 1+2"),
					Tuple.Create("Druid", 20, "0", "Spells: L1: 1+4"),
					Tuple.Create("Druid", 25, "3000", "Spells: L1: 2+4 L2: 1+4"),
					Tuple.Create("Paladin", 18, "0", "Spells:"),
					Tuple.Create("Ranger", 18, "0", "Spells:"),
				};
				foreach (var c in cases)
				{
					run.SelectText("comboclass", c.Item1);
					// Sorcerer and Battlemage take the tested score in the second slot; the other
					// classes take it in the third. For example, Druid 20 gives Scores(17, 13, 20,
					// 16, 16, 16, 16).
					bool wisdom = c.Item1 != "Sorcerer" && c.Item1 != "Battlemage";
					run.Scores(17, wisdom ? 13 : c.Item2, wisdom ? c.Item2 : 13, 16, 16, 16, 16);
					run.Xp(c.Item3);
					Assert.Equal(c.Item4, run.Text("labelspellslevel"));
				}
				// A Fighter gets only the bare "Spells:" label after buttoncalcxp.
				run.SelectText("comboclass", "Fighter");
				run.Click("buttoncalcxp");
				Assert.Equal("Spells:", run.Text("labelspellslevel"));
			});
		}
	}
}
