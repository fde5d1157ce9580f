using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
	public class WeaponTests
	{
		private static void Equip(Run run, int row, string weapon, string note)
		{
			run.ChooseRow(row);
			run.SelectText("comboboxwpn", weapon);
			run.Get<TextBox>("textboxwpnnote").Text = note;
			run.Click("buttonwpndone");
		}

		private static List<string> Stats(Run run)
		{
			return run.Get<DataGridView>("tablewpn").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Stats"].Value.ToString()).ToList();
		}

		private static void Level(Run run, string xp)
		{
			run.Click("menustats");
			run.Get<TextBox>("textxp").Text = xp;
			run.Click("buttoncalcxp");
			run.Click("menuwnew");
		}

		private static Run Weapons(params Action<Run>[] steps)
		{
			Run.Clean();
			List<Action<Run>> all = new List<Action<Run>> { run =>
			{
				run.SelectText("comboclass", "Fighter");
				run.Scores(17, 15, 13, 13, 17, 13, 13);
				run.Click("buttonmenuwnew");
			} };
			all.AddRange(steps);
			Run result = new Run().Start(all.ToArray());
			Assert.Empty(result.Errors());
			return result;
		}

		[Fact]
		public void GridShowsSlotsAndEditsThem()
		{
			Weapons(run =>
			{
				Assert.Equal(Enumerable.Repeat("No data", 9), Stats(run));
				run.ChooseRow(2);
				Assert.True(run.Get<Panel>("panelwpn").Visible);
				Assert.Equal("None", run.Text("comboboxwpn"));
				Equip(run, 2, "Dagger", "spare");
				Assert.False(run.Get<Panel>("panelwpn").Visible);
				DataGridViewRow row = run.Get<DataGridView>("tablewpn").Rows[2];
				Assert.Equal(new object[] { "Dagger", "Att 1@+1 1d4+1.5 19-20 parries 1@39%", "spare", "2" }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
				run.ChooseRow(2);
				Assert.Equal("Dagger", run.Text("comboboxwpn"));
				Assert.Equal("spare", run.Text("textboxwpnnote"));
				run.SelectText("comboboxwpn", "Mace");
				run.Click("buttonwpncancel");
				Assert.False(run.Get<Panel>("panelwpn").Visible);
				Equip(run, 4, "SMALL", "");
				Assert.Equal(new[] { "None", "None", "Dagger", "None", "None" }, run.Get<DataGridView>("tablewpn").Rows.Cast<DataGridViewRow>().Take(5).Select(r => r.Cells["Name"].Value));
				Assert.Equal("Display weapons for Fighter", run.Get<MenuItem>("menuclassweapons").Text);
				Assert.Equal(new[] { "1 large, 1 medium, 1 small, shield" }, run.Said(() => run.Click("menuclassweapons")));
			});
		}

		[Fact]
		public void AttackAndParryTiersByLevel()
		{
			Weapons(run =>
			{
				Equip(run, 0, "Long Sword", "");
				Assert.Equal("Att 1@+1 1d8+2 19-20 parries 1@56%", Stats(run)[0]);
				Level(run, "16000");
				Assert.Equal("Att 2@+1 1d8+6 19-20 parries 2@76% LD 34%", Stats(run)[0]);
				Level(run, "4250000");
				Assert.Equal("Att 7@+1 1d8+26 19-20 parries 7@176% LD 134% Stun 15+ Whirlwind 2/rd Decap 18+", Stats(run)[0]);
			});
		}

		[Fact]
		public void DefenceNotesAndMissileRules()
		{
			Weapons(run =>
			{
				Equip(run, 0, "Dagger", "");
				Equip(run, 1, "Short Sword", "");
				Equip(run, 2, "Halberd", "");
				Equip(run, 3, "Short Bow", "");
				Equip(run, 4, "Long Sword", "XL +2");
				Equip(run, 5, "Mace", "NP");
				Equip(run, 6, "Short Bow", "NP");
				Assert.Equal(new[]
				{
					"Att 1@+1 1d4+1.5 19-20 parries 1@39%",
					"Att 1@+1 1d6+1.5 20 parries 1@56%",
					"Att 1@+1 1d10+2.5 20 parries 1@37%",
					"Att 2@+2 1d6+1.5 20",
					"Att 1@+3 1d8+5 19-20 parries 2@56%",
					"Att 1@+-4 1d6+1+1 20 parries 1@56%NonProficient",
					"Att 1@+-4 1d6+1 20NonProficient",
				}, Stats(run).Take(7));
			});
		}

		[Fact]
		public void KatanaRules()
		{
			Weapons(run =>
			{
				Equip(run, 0, "Katana", "");
				Equip(run, 1, "Katana (I)", "");
				Level(run, "250000");
				Assert.DoesNotContain("WW Attack", Stats(run)[0]);
				Assert.Equal("Att 4@+1 1d10+10 19-20/Kill parries 3@67% Disarm 76% LD 66% Kill 21+", Stats(run)[1]);
				Level(run, "1250000");
				Assert.EndsWith(" WW Attack", Stats(run)[0]);
			});
		}
	}
}
