/*
 * Adds a child from the menu after a sign-up that skipped both child pages. The first confirm tap
 * on the child form comes before any input, so its output must show the validation messages. The
 * output after returning home and the fake server's JSON state must then both show the new child.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // from the menu, another child: input (checked) -> confirm -> LoginChild -> forced sync -> finish -> HomeView.
    public class RegisterChildJobTests
    {
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void ChildAddedFromTheMenuAppearsOnHomeAndOnTheServer(string head)
        {
            using (var run = new DeviceRun())
            {
                var screen = run.Play(head,
                    "tap OpenLoginNewAccount\ntype LoginProfileInputViewNickNameEditText はなこ\n" +
                    "type LoginProfileInputViewPostcodeEditText 3870000\n" +
                    "tap LoginProfileInputViewBirthdayTextView\ntype datePicker 1990-05-10\ntap OK\n" +
                    "tap LoginProfileInputViewConfirmButton\ntap SkipPage\ntap SkipPage\nwait 3\ntap LoginProfileGenreButton\n" +
                    "tap WebView_CloseButton\ntap MainMenu\ntap 設定\ntap お子さまを登録\ntap 確認する\n" +
                    "type childRegisterNameEditText じろう\ncheck childRegisterGenderBoyRadioButton\n" +
                    "tap childRegisterInputViewBirthdayTextView\ntype datePicker " + DateTime.Today.AddDays(-400).ToString("yyyy-MM-dd") + "\n" +
                    "tap OK\ntap 確認する\ntap 登録する\nwait 3\ntap ホームへ\n");

                // Index 1 is the output after the first confirm tap, made on the still-empty child
                // form, so both the name and sex messages must appear.
                var empty = screen.Split("> tap 確認する")[1];
                Assert.Contains("Activity: GarviDor.Droid.Views.ChildRegisterContentsView", empty);
                Assert.Contains("\"名前(ニックネーム)を入力してください\"", empty);
                Assert.Contains("\"性別を入力してください\"", empty);

                Assert.Contains("Activity: GarviDor.Droid.Views.ChildRegisterFinishContentsView", screen);
                var home = screen.Split("> tap ホームへ")[1];
                Assert.Contains("Activity: GarviDor.Droid.Views.MainView", home);
                Assert.Contains("#HomeViewChildNameTextView \"じろう\"", home);

                // Single on both levels: one account, and exactly one child, since sign-up skipped
                // the child pages.
                var child = JObject.Parse(run.ServerState())["Accounts"].Single()["Children"].Single();
                Assert.Equal("じろう", (string)child["Name"]);
                // Checking the boy radio button must store Sex 0.
                Assert.Equal(0, (int)child["Sex"]);
            }
        }
    }
}
