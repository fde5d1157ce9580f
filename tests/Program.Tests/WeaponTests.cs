/*
 * Checks the weapon grid for a Fighter with fixed scores. Each fact fills slots with Equip,
 * changes XP and refreshes with menuwnew. It then compares the Stats column text for attacks,
 * damage, parries and level-based extras. Equip notes such as "XL +2" and "NP" change the figures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
	public class WeaponTests
	{
		/// <summary>
		/// Reads the Stats cell of every row in tablewpn, in row order.
		/// </summary>
		private static List<string> Stats(Run run)
		{
			return run.Get<DataGridView>("tablewpn").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Stats"].Value.ToString()).ToList();
		}

		[Fact]
		public void GridShowsSlotsAndEditsThem()
		{
			Run.Fresh(run =>
			{
				run.SelectText("comboclass", "Fighter");
				run.Scores(17, 15, 13, 13, 17, 13, 13);
				run.Click("buttonmenuwnew");
			}, run =>
			{
				// A new sheet has nine rows, all without data.
				Assert.Equal(Enumerable.Repeat("No data", 9), Stats(run));
				run.ChooseRow(2);
				Assert.True(run.Get<Panel>("panelwpn").Visible);
				Assert.Equal("None", run.Text("comboboxwpn"));
				run.Equip(2, "Dagger", "spare");
				// Equip closes the edit panel after saving the slot.
				Assert.False(run.Get<Panel>("panelwpn").Visible);
				DataGridViewRow row = run.Get<DataGridView>("tablewpn").Rows[2];
				Assert.Equal(new object[] { "Dagger", "Att 1@+1 1d4+1.5 19-20 parries 1@39%", "spare", "2" }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
				run.ChooseRow(2);
				Assert.Equal("Dagger", run.Text("comboboxwpn"));
				Assert.Equal("spare", run.Text("textboxwpnnote"));
				run.SelectText("comboboxwpn", "Mace");
				// Cancel closes the panel without saving Mace; row 2 is still Dagger below.
				run.Click("buttonwpncancel");
				Assert.False(run.Get<Panel>("panelwpn").Visible);
				// An equip with the name "SMALL" leaves row 4 named None.
				run.Equip(4, "SMALL", "");
				Assert.Equal(new[] { "None", "None", "Dagger", "None", "None" }, run.Get<DataGridView>("tablewpn").Rows.Cast<DataGridViewRow>().Take(5).Select(r => r.Cells["Name"].Value));
				Assert.Equal("Display weapons for Fighter", run.Get<MenuItem>("menuclassweapons").Text);
				Assert.Equal(new[] { "1 large, 1 medium, 1 small, shield" }, run.Said(() => run.Click("menuclassweapons")));
			});
		}

		[Fact]
		public void AttackAndParryTiersByLevel()
		{
			Run.Fresh(run =>
			{
				run.SelectText("comboclass", "Fighter");
				run.Scores(17, 15, 13, 13, 17, 13, 13);
				run.Click("buttonmenuwnew");
			}, run =>
			{
				run.Equip(0, "Long Sword", "");
				Assert.Equal("Att 1@+1 1d8+2 19-20 parries 1@56%", Stats(run)[0]);
				run.Xp("16000");
				run.Click("menuwnew");
				Assert.Equal("Att 2@+1 1d8+6 19-20 parries 2@76% LD 34%", Stats(run)[0]);
				run.Xp("4250000");
				run.Click("menuwnew");
				Assert.Equal("Att 7@+1 1d8+26 19-20 parries 7@176% LD 134% Stun 15+ Whirlwind 2/rd Decap 18+", Stats(run)[0]);
				string bow = Run.PathOf("Weapons/Short Bow.gcw");
				string[] lines = File.ReadAllLines(bow);
				// Replaces the lines "A3" and "A4" with "-" only while equipping, and finally
				// writes the original lines back whatever happens.
				File.WriteAllLines(bow, lines.Select(l => l == "A3" || l == "A4" ? "-" : l));
				try
				{
					run.Equip(3, "Short Bow", "");
				}
				finally
				{
					File.WriteAllLines(bow, lines);
				}
				Assert.StartsWith("Att 11/2@", Stats(run)[3]);
			});
		}

		[Fact]
		public void DefenceNotesAndMissileRules()
		{
			Run.Fresh(run =>
			{
				run.SelectText("comboclass", "Fighter");
				run.Scores(17, 15, 13, 13, 17, 13, 13);
				run.Click("buttonmenuwnew");
			}, run =>
			{
				run.Equip(0, "Dagger", "");
				run.Equip(1, "Short Sword", "");
				run.Equip(2, "Halberd", "");
				run.Equip(3, "Short Bow", "");
				run.Equip(4, "Long Sword", "XL +2");
				run.Equip(5, "Mace", "NP");
				run.Equip(6, "Short Bow", "NP");
				// "XL +2" raises the hit bonus from +1 to +3 and the damage to +5. NP gives -4 to
				// hit and adds NonProficient. The bows show no parries.
				Assert.Equal(new[]
				{
					"Att 1@+1 1d4+1.5 19-20 parries 1@39%",
					"Att 1@+1 1d6+1.5 20 parries 1@56%",
					"Att 1@+1 1d10+2.5 20 parries 1@37%",
					"Att 2@+2 1d6+1.5 20",
					"Att 1@+3 1d8+5 19-20 parries 2@56%",
					"Att 1@+-4 1d6+1+1 20 parries 1@56% NonProficient",
					"Att 1@+-4 1d6+1 20 NonProficient",
				}, Stats(run).Take(7));
			});
		}

		[Fact]
		public void KatanaRules()
		{
			Run.Fresh(run =>
			{
				run.SelectText("comboclass", "Fighter");
				run.Scores(17, 15, 13, 13, 17, 13, 13);
				run.Click("buttonmenuwnew");
			}, run =>
			{
				run.Equip(0, "Katana", "");
				run.Equip(1, "Katana (I)", "");
				run.Xp("250000");
				run.Click("menuwnew");
				// At 250000 XP the first Katana has no WW Attack; at 1250000 XP its stats end with
				// it.
				Assert.DoesNotContain("WW Attack", Stats(run)[0]);
				Assert.Equal("Att 4@+1 1d10+10 19-20/Kill parries 3@67% Disarm 76% LD 66% Kill 21+", Stats(run)[1]);
				run.Xp("1250000");
				run.Click("menuwnew");
				Assert.EndsWith(" WW Attack", Stats(run)[0]);
			});
		}
	}
}
