/*
 * Drives the program's three HTML exports and checks the files they write: the character sheet
 * made from a template, the current character's spellbook, and the full spell web. Each test first
 * uses Run.Fresh, whose steps must raise no error report. It then starts a second Run without
 * Clean, which damages an input file or folder and counts the error reports that follow. Every
 * damaged file is put back in a finally block, so later tests find it intact even when a step
 * throws. SheetRules then checks layout rules against the output of the shared Export path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Program.Tests
{
	public class ExportTests
	{
		/// <summary>
		/// Runs inside a step. It clicks buttonrtf, expects the templates screen to be the shown
		/// form with only the "Character sheet" template, and confirms with buttonoktemplate. It
		/// then expects exactly one message naming the character and returns the file written as
		/// characters/&lt;name&gt;.htm.
		/// </summary>
		private static string Export(Run run)
		{
			run.Click("buttonrtf");
			Assert.Same(run.Get<CEnhancedForm>("formtemplates"), run.App.shownForm);
			Assert.Equal(new[] { "Character sheet" }, run.Items("listboxtemplates"));
			Assert.Equal(new[] { run.Text("textname") + " exported to HTM" }, run.Said(() => run.Click("buttonoktemplate")));
			return File.ReadAllText(Run.PathOf("characters/" + run.Text("textname") + ".htm"));
		}

		[Fact]
		public void CharacterSheetExport()
		{
			Run.Fresh(run =>
			{
				run.Get<TextBox>("textname").Text = "Mira";
				// Run.Scores selects combo index score minus 3, so Str 17 is index 14, Int 16 is
				// 13, Wis 13 is 10, Con 16 is 13, Dex 15 is 12, Cha 12 is 9 and Mag 16 is 13.
				run.Scores(17, 16, 13, 16, 15, 12, 16);
				run.SelectText("comboclass", "Sorcerer");
				run.Xp("0");
				run.Get<NumericUpDown>("numhp").Value = 20;
				run.Get<NumericUpDown>("numspellpoints").Value = 3;
				run.Equip(0, "Dagger", "");
				run.AddSpell("Sorcerer1", "Sleep (So1)");
				// Splitting on newline and trimming carriage returns lets the line checks hold for
				// either line ending.
				string[] sheet = Export(run).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
				Assert.Equal(new[] { "<html>", "<head><title>Character sheet</title></head>" }, sheet.Take(2));
				// No run of capitals or digits between two bars, such as |AB1|, may be left
				// anywhere in the output.
				Assert.DoesNotMatch(new Regex(@"\|[A-Z0-9]+\|"), string.Join("\n", sheet));
				// Each expected row ends at the '<' after its value, so "Level</td><td>1<" cannot
				// also match a 10 or a 12.
				foreach (string row in new[] { "Name</td><td>Mira<", "Class</td><td>Sorcerer<", "Str bonus</td><td>+1 to hit, +1 damage<", "Int bonus</td><td>+1 Init,  Scribe scroll: 80%, <", "Con bonus</td><td>+2 HP, SysShk: 85% ResSrv: 90% fight for 17 rounds<", "Dex bonus</td><td>-1 AC, <", "Level</td><td>1<", "Next level at</td><td>2,500<", "XP needed</td><td>2,500<", "Hit dice</td><td>d6<", "Hit points</td><td>20<", "Locations</td><td>Hd:3 Ch:16 Ab:12 Ar:4 Lg:5<", "Limbs</td><td>Use ARM or LEG<", "AC</td><td>10<", "THAC0</td><td>20<" })
					Assert.Contains(row, string.Join("\n", sheet));
				foreach (string cell in new[] { "<td>Dagger</td>", "<td>1 at +1</td>", "<td>1d4+1.5</td>", "<td>19-20</td>", "<td>1 at 35%</td>", "<font color=Red>Dagger</font>" })
					Assert.Contains(cell, string.Join("\n", sheet));
				// Sleep must appear twice: once in a comma-terminated list, and once as a table
				// row keyed by its level code So1.
				Assert.Contains("<p>Sleep (So1), </p>", sheet);
				Assert.Contains("<p><table><tr><td>So1:</td><td> Sleep</td></tr></table></p>", sheet);
				Assert.Contains("<p>[_][_][_]</p>", sheet);
				Assert.Contains("<p>Spells: L1: 1+2</p>", sheet);
			});

			// This second run has no Clean, so the characters written above stay. Templates.gcd is
			// replaced by twenty copies of its own trimmed text, and the original waits beside it
			// until the finally block puts it back.
			string list = Run.PathOf("Templates.gcd");
			Run failed = new Run().Start(run =>
			{
				File.Move(list, list + ".away");
				File.WriteAllLines(list, Enumerable.Repeat(File.ReadAllText(list + ".away").Trim(), 20));
				try
				{
					run.Click("buttonrtf");
				}
				finally
				{
					File.Delete(list);
					File.Move(list + ".away", list);
				}
				// Exporting under the name "AC/DC" is expected to fail. Afterwards both menus must
				// be enabled again, and a normal export under "Mira" must still work.
				run.Get<TextBox>("textname").Text = "AC/DC";
				run.Click("buttonrtf");
				run.Click("buttonoktemplate");
				Assert.True(run.MenusEnabled());
				run.Get<TextBox>("textname").Text = "Mira";
				Export(run);
			});
			// Two error reports in all are expected from the two bad cases above.
			Assert.Equal(2, failed.Errors().Count);
		}

		[Fact]
		public void SpellbookExport()
		{
			Run.Fresh(run =>
			{
				run.AddSpell("Sorcerer1", "Sleep (So1)");
				run.AddSpell("Illusion1", "Blur (Il1)");
				// Blur's spell file is moved away, so that spell must be reported missing. The
				// export must still go on and write only Sleep, as the exact file contents below
				// require.
				string away = Run.PathOf("spells/Blur.gcl");
				File.Move(away, away + ".away");
				List<string> said;
				try
				{
					said = run.Said(() => run.Click("buttonexpspell"));
				}
				finally
				{
					File.Move(away + ".away", away);
				}
				Assert.Equal(new[] { "Spell file for Blur (Il1) is missing or misnamed!", "Blankety Blank spellbook exported to HTM" }, said);
				Assert.Equal(new[] { "<html><body>", "<h1>Spell Book - Blankety Blank</h1>", "<h3>Sleep</h3>", "Range: 30 yards<br>", "Duration: 5 rounds per level<br>", "Creatures in the area fall into a magical sleep.<br>", "</body></html>" }, File.ReadAllLines(Run.PathOf("characters/Blankety Blank-Spellbook.htm")));
			});

			Run failed = new Run().Start(run =>
			{
				// Deleting the characters folder makes the export's write fail. The folder is made
				// again right after the click, so it exists for the rest of this run and for later
				// tests.
				Directory.Delete(Run.PathOf("characters"), true);
				List<string> said = run.Said(() => run.Click("buttonexpspell"));
				Directory.CreateDirectory(Run.PathOf("characters"));
				// The expected report names the sub _main_buttonsave_click, and the menus must be
				// enabled again afterwards.
				Assert.StartsWith("An error occurred on sub _main_buttonsave_click.", said[0]);
				Assert.True(run.MenusEnabled());
			});
			Assert.Equal(2, failed.Errors().Count);
		}

		[Fact]
		public void SpellWebExport()
		{
			Run.Fresh(run =>
			{
				Assert.Equal(new[] { "Complete spellbook exported to HTM" }, run.Said(() => run.Click("menuexportspells")));
				Assert.Contains("<frame name=\"left\" src=\"GSpellsContents.htm\" />", File.ReadAllLines(Run.PathOf("SpellWeb/GSpells.htm")));
				string[] contents = File.ReadAllLines(Run.PathOf("SpellWeb/GSpellsContents.htm"));
				// The list headings must come in exactly this order, with one closing </ol> per
				// list. Spell page names replace the apostrophe with a space, as Tenser's page
				// shows.
				Assert.Equal(new[] { "<h3>Sorcerer1</h3>", "<h3>Sorcerer2</h3>", "<h3>Priest1</h3>", "<h3>Druid1</h3>", "<h3>Elemental1</h3>", "<h3>Illusion1</h3>" }, contents.Where(l => l.StartsWith("<h3>")));
				Assert.Equal(6, contents.Count(l => l == "</ol>"));
				Assert.Contains("<li><a href=\"Tenser s Floating Disc.htm\">Tenser's Floating Disc</a>", contents);
				Assert.Equal(19, Directory.GetFiles(Run.PathOf("SpellWeb")).Length);
				Assert.Equal(new[] { "<h3>Tenser's Floating Disc</h3>", "Range: 20 yards<br>", "Duration: 3 turns + 1 turn per level<br>", "A floating disc carries up to 100 pounds per level.<br>" }, File.ReadAllLines(Run.PathOf("SpellWeb/Tenser s Floating Disc.htm")));
			});

			string away = Run.PathOf("Druid1.gcs");
			// With Druid1.gcs moved away, the first export must raise exactly one error report.
			// Once the file is back, a second export in the same run must succeed.
			Run failed = new Run().Start(run =>
			{
				File.Move(away, away + ".away");
				try
				{
					run.Click("menuexportspells");
				}
				finally
				{
					File.Move(away + ".away", away);
				}
				Assert.Equal(new[] { "Complete spellbook exported to HTM" }, run.Said(() => run.Click("menuexportspells")));
			});
			Assert.Single(failed.Errors());
		}

		[Fact]
		public void SheetRules()
		{
			Run.Fresh(run =>
			{
				// The blank middle line must not produce its own <br>, as the expected paragraph
				// shows.
				run.Get<TextBox>("textboxdesc").Text = "Tall\r\n\r\nGrey eyes";
				// Spells are added out of order. The table must group them by level code with So2
				// before Il1, and must sort Knock ahead of Web.
				run.AddSpell("Sorcerer2", "Web (So2)");
				run.AddSpell("Illusion1", "Blur (Il1)");
				run.AddSpell("Sorcerer2", "Knock (So2)");
				// Each weapon goes into row 0, 2 or 4, which is its index in this array times 2.
				foreach (string weapon in new[] { "Dagger", "Mace", "Halberd" })
					run.Equip(Array.IndexOf(new[] { "Dagger", "Mace", "Halberd" }, weapon) * 2, weapon, "");
				string sheet = Export(run);
				Assert.Contains("<p>Tall<br>Grey eyes<br></p>", sheet);
				Assert.Contains("<table><tr><td>So2:</td><td> Knock, Web</td></tr><tr><td>Il1:</td><td> Blur</td></tr></table>", sheet);
				// A row holding only a dot is expected only once row 6 has a weapon.
				Assert.DoesNotContain("<tr><td>.</td></tr>", sheet);
				run.Equip(6, "Short Bow", "");
				sheet = Export(run);
				Assert.Contains("<tr><td>.</td></tr>", sheet);
				Assert.Contains("<font color=Red>Short Bow</font>", sheet);
				// Each tuple holds a class, an XP value and the THAC0 expected. The class is
				// picked first, then Xp recalculates, and a fresh export is read.
				foreach (var thac0 in new[] { Tuple.Create("Fighter", "16000", "16"), Tuple.Create("Sorcerer", "20000", "19"), Tuple.Create("Thief", "10000", "18"), Tuple.Create("Priest", "20000", "18"), Tuple.Create("Druid", "13000", "18"), Tuple.Create("Battlemage", "20000", "18") })
				{
					run.SelectText("comboclass", thac0.Item1);
				run.Xp(thac0.Item2);
					Assert.Contains("THAC0</td><td>" + thac0.Item3 + "<", Export(run));
				}
			});
		}
	}
}
