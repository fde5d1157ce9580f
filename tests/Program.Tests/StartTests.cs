/*
 * Starts the program three times from a clean state. The first start asks to reset, writes
 * char1.gcc and selects slot 1. The second start reloads the saved name into the form, menu and
 * button. The third start follows a slot number written into LastChar.gcx.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartLoadsTablesAndRestoresTheLastSlot()
		{
			Run.Clean();
			string[] skills = File.ReadAllLines(Run.PathOf("skills.txt")).Skip(1).Where((line, i) => i % 2 == 0).ToArray();
			Run first = new Run().Start(run =>
			{
				Assert.Same(run.Get<CEnhancedForm>("formbasics"), run.App.shownForm);
				Assert.EndsWith(" v7.5", run.App.shownForm.Text);
				Assert.Equal(skills, run.Items("listskillsa"));
				Assert.True(run.Get<MenuItem>("menuc1").Checked);
			});
			Assert.Equal("Reset Blank character, are you really sure?", first.Messages[0]);
			Assert.Contains("Character reset", first.Messages);
			Assert.Empty(first.Errors());
			Assert.True(File.Exists(Run.PathOf("characters/char1.gcc")));

			Run second = new Run().Start(run =>
			{
				Assert.Equal("Blankety Blank", run.Text("textname"));
				Assert.Equal("Blankety Blank", run.Get<MenuItem>("menuc1").Text);
				Assert.Equal("Blankety Blank", run.Text("buttonc1"));
			});
			// A saved character now exists, so the second start must not ask to reset.
			Assert.DoesNotContain(second.Messages, m => m.StartsWith("Reset"));

			// Writing "3" before the third start makes slot 3 the checked menu item instead of
			// slot 1.
			File.WriteAllText(Run.PathOf("LastChar.gcx"), "3\n");
			new Run().Start(run =>
			{
				Assert.True(run.Get<MenuItem>("menuc3").Checked);
				Assert.False(run.Get<MenuItem>("menuc1").Checked);
			});
		}
	}
}
