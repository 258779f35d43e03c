/*
 * Covers sign-up of a new account on a simulated device, the secret store round trip, and the
 * trimming of the child drafts. The device test plays one long script. It checks the output right
 * after the first confirm tap, which is pressed on an untouched form, and the output after the
 * final web view close. It then reads the fake server's JSON state for the stored account. The two
 * remaining tests call AESUtils and the static draft state of NewAccountChildRegisterViewModel
 * directly.
 */
using System;
using System.Linq;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // first screen -> profile -> expected baby and children -> guest account -> RegisterProfileAndChildren -> MainView.
    public class NewAccountJobTests
    {
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void NewAccountWithExpectedBabyAndTwoChildrenEndsOnMainView(string head)
        {
            using (var run = new DeviceRun())
            {
                // The first confirm tap comes before any field is typed, so validation runs on an
                // empty form. The second confirm tap comes after the nickname, postcode and
                // birthday are filled in.
                var screen = run.Play(head,
                    "tap OpenLoginNewAccount\ntap LoginProfileInputViewConfirmButton\n" +
                    "type LoginProfileInputViewNickNameEditText はなこ\ntype LoginProfileInputViewPostcodeEditText 3870000\n" +
                    "tap LoginProfileInputViewBirthdayTextView\ntype datePicker 1990-05-10\ntap OK\n" +
                    "tap LoginProfileInputViewConfirmButton\n" +
                    "tap OpenBabyRegisterView\ntype babyRegisterNameEditText たろう\n" +
                    "tap babyRegisterInputViewBirthdayTextView\ntype datePicker " + SignInJobTests.Day(90) + "\ntap OK\ntap OpenChildRegister\n" +
                    "type childRegisterNameEditText いちろう\ncheck childRegisterGenderBoyRadioButton\n" +
                    "tap childRegisterInputViewBirthdayTextView\ntype datePicker " + SignInJobTests.Day(-1500) + "\ntap OK\ntap ChildListCount\n" +
                    "type childRegisterNameEditText はなみ\ncheck childRegisterGenderGirlRadioButton\n" +
                    "tap childRegisterInputViewBirthdayTextView\ntype datePicker " + SignInJobTests.Day(-200) + "\ntap OK\ntap OpenIDView\n" +
                    "tap SkipPage\nwait 3\nselect listview_genre_select 1\nselect listview_genre_select 2\ntap LoginProfileGenreButton\n" +
                    "tap WebView_CloseButton\n");

                // The empty form stays on its screen with the message.
                var empty = screen.Split("> tap LoginProfileInputViewConfirmButton")[1];
                Assert.Contains("stack: LoginConfirmView > NewAccountLoginProfileView\n", empty);
                Assert.Contains("\"名前(ニックネーム)を入力してください\"", empty);

                // Ordinal LastIndexOf finds the close tap without culture rules, and Substring
                // keeps everything from that tap to the end.
                var home = screen.Substring(screen.LastIndexOf("> tap WebView_CloseButton", StringComparison.Ordinal));
                Assert.Contains("Activity: GarviDor.Droid.Views.MainView", home);
                foreach (var name in new[] { "たろう", "いちろう", "はなみ" }) Assert.Contains("#Name \"" + name + "\"", home);

                // Single makes the test fail unless the fake server holds exactly one account.
                var account = JObject.Parse(run.ServerState())["Accounts"].Single();
                // The postcode 3870000 typed above must resolve to LG code "20218" on the server.
                Assert.Equal("20218", (string)account["Profile"]["LGCode"]);
                // The order is the registration order. The expected baby is stored with ChildType
                // 0, and both born children with 1.
                Assert.Equal(new[] { "たろう:0", "いちろう:1", "はなみ:1" }, account["Children"].Select(c => c["Name"] + ":" + c["ChildType"]));
                // Selecting list rows 1 and 2 must store genres 2 and 3, in that order.
                Assert.Equal(new[] { 2, 3 }, account["Genres"].Select(g => (int)g));
            }
        }

        // The secret store (session id, access tokens) must read back what it stored, or every signed-in call fails.
        [Theory]
        [InlineData("5305668813d8a46789664dfa7cfc3a8ad6c55a92996df654")]
        public void SecretStoreReadsBackWhatItStored(string value)
        {
            // Only the round trip is checked. The encrypted form itself is never compared.
            Assert.Equal(value, AESUtils.AESDecrypt(AESUtils.AESEncrypt(value)));
        }

        // The child drafts kept across the stacked child forms: which ones "done" drops (RemoveTemporaryData).
        [Theory]
        [InlineData(4, 1, false, "a,b")]    // from the selection screen: drafts after the cursor go
        [InlineData(4, 1, true, "a")]       // from a child form: the cursor's draft goes too, the form re-adds it
        [InlineData(2, 2, true, "a,b")]
        public void FinishingDropsTheDraftsAfterTheCursor(int drafts, int cursor, bool isChildView, string kept)
        {
            // The draft list and cursor are static and shared by every test in the process. The
            // finally block restores an empty list and cursor 0, so no later test inherits drafts.
            var list = NewAccountChildRegisterViewModel._childList;
            try
            {
                list.Clear();
                // Drafts are named a, b, c, d by position. Traced for the first row: with 4
                // drafts, cursor 1 and not from a child form, indexes 2 and 3 go and "a,b" stays.
                // From a child form, index 1 goes as well, leaving "a". With 2 drafts and cursor
                // 2, nothing lies at or after the cursor, so both stay.
                list.AddRange("abcd".Take(drafts).Select(c => new ChildRegisterTemplateData { Name = c.ToString() }));
                NewAccountChildRegisterViewModel._initNum = cursor;
                NewAccountChildRegisterViewModel.RemoveTemporaryData(isChildView);
                Assert.Equal(kept, string.Join(",", list.Select(c => c.Name)));
            }
            finally
            {
                list.Clear();
                NewAccountChildRegisterViewModel._initNum = 0;
            }
        }
    }
}
