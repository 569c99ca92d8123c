/*
 * Creates, checks, lists, selects, deletes and reloads player profiles through the name-entry and
 * profile-list windows, reading the results from Player.I and the welcome label. Names are trimmed
 * and filtered as they are typed. Blank or duplicate names are refused with a message, and the New
 * and Delete buttons turn off at three and one profiles.
 */
using System.Linq;
using TimeManagerEngine.Example;
using UnityEngine;
using Xunit;

namespace TimeManagerEngine.Tests
{
    public class ProfileTests : GameTest
    {
        [Fact]
        public void FirstProfileIsTrimmedAddedSelectedAndClosesTheWindow()
        {
            // The padded name is stored without the spaces, selected, and greeted by name.
            StartWith(" Alice ");

            Assert.Equal(new[] { "Alice" }, Player.I.Ids);
            Assert.Equal("Alice", Player.I.SelectedId);
            Assert.Equal("", Windows());
            Assert.Equal("Hello, Alice", Text("WelcomeLabel"));
        }

        [Fact]
        public void EmptyOrExistingNameShowsTheErrorAndOkReopensAnEmptyNameWindow()
        {
            Game.Start();
            // A name of only spaces counts as empty and brings up the error message instead of a
            // profile.
            Do("type   ", "click NewPlayerPanel/OkButton");
            Assert.Equal("MessagePanel", Windows());
            Assert.Equal(("Error", "Please enter a name."), (Text("MessagePanel/Title"), Text("MessagePanel/Body")));
            Do("click MessagePanel/OkButton");
            // After the error, OK goes back to name entry rather than leaving no window open.
            Assert.Equal("NewPlayerPanel", Windows());

            Do("type Alice", "click NewPlayerPanel/OkButton", "click ProfilesButton", "click NewButton", "type Alice", "click NewPlayerPanel/OkButton");
            Assert.Equal("A player with this name already exists.", Text("MessagePanel/Body"));
            Do("click MessagePanel/OkButton");
            Assert.Equal("NewPlayerPanel", Windows());
            // After a duplicate name, the reopened window has an empty name field and no second
            // profile exists.
            Assert.Equal("", Text("NameInput/Text"));
            Assert.Single(Player.I.Ids);
        }

        [Fact]
        public void SpecialCharacterIsTakenOffAsItIsTyped()
        {
            Game.Start();
            Do("type A!l@i.c-e");
            Assert.Equal("Alice", Text("NameInput/Text"));
        }

        [Fact]
        public void LaterProfileOpensTheListAndCancelReturnsToIt()
        {
            StartWith("Alice");
            // When the name window is opened from the profile list, Cancel returns to that list
            // rather than closing everything.
            Do("click ProfilesButton", "click NewButton", "click CancelButton");
            Assert.Equal("PlayersPanel", Windows());
            Do("click NewButton", "type Bob", "click NewPlayerPanel/OkButton");
            Assert.Equal("PlayersPanel", Windows());
            // A newly made profile becomes the selected one, so the greeting switches to Bob.
            Assert.Equal("Hello, Bob", Text("WelcomeLabel"));
        }

        [Fact]
        public void ListSelectsAClickedNameAndBordersIt()
        {
            StartWith("Alice", "Bob");
            // Player1 is the first profile created, so clicking it selects Alice.
            Do("click ProfilesButton", "click Player1");

            Assert.Equal("Alice", Player.I.SelectedId);
            Assert.Equal("Hello, Alice", Text("WelcomeLabel"));
            Assert.True(Shown("Player1/Border"));
            Assert.False(Shown("Player2/Border"));
            // With only two profiles, the third row is not shown.
            Assert.False(Shown("Player3"));
        }

        [Fact]
        public void NewIsOffAtThreeProfilesAndDeleteOffAtOne()
        {
            StartWith("Alice");
            Do("click ProfilesButton");
            Assert.True(Disabled("DeleteButton"));
            Assert.False(Disabled("NewButton"));
            // Clicking the disabled Delete opens no confirmation, so the list stays the only
            // window.
            Do("click DeleteButton");
            Assert.Equal("PlayersPanel", Windows());

            Do("click NewButton", "type Bob", "click NewPlayerPanel/OkButton", "click NewButton", "type Carol", "click NewPlayerPanel/OkButton");
            // At three profiles, New turns off and Delete turns on.
            Assert.True(Disabled("NewButton"));
            Assert.False(Disabled("DeleteButton"));
            Do("click NewButton");
            Assert.Equal("PlayersPanel", Windows());
        }

        [Fact]
        public void DeleteAsksWithTheSelectedNameNoKeepsYesDeletes()
        {
            StartWith("Alice", "Bob");
            Do("click ProfilesButton", "click DeleteButton");
            // The question names Bob because he was created last and is still selected.
            Assert.Equal("Do you really want to delete the player Bob?", Text("ConfirmPanel/Body"));
            Do("click NoButton");
            Assert.Equal(2, Player.I.Ids.Count);
            Assert.Equal("PlayersPanel", Windows());

            Do("click DeleteButton", "click YesButton");
            Assert.Equal(new[] { "Alice" }, Player.I.Ids);
            Assert.Equal("Hello, Alice", Text("WelcomeLabel"));
            // After Bob is deleted, the remaining Alice becomes selected and her row is bordered.
            Assert.True(Shown("Player1/Border"));
        }

        [Fact]
        public void ProfilesAndProgressAreThereAgainAfterARestart()
        {
            StartWith("Alice", "Bob");
            Player.I.MaxAvailableLevel = 4;
            Player.I.levelStars[2] = 3;
            Do("click ProfilesButton", "click PlayersPanel/OkButton");

            // Reset and a fresh Game.Start must bring back both profiles, Bob as selected, and the
            // changed progress, with no name window since profiles already exist.
            FrameLoop.Reset();
            Game.Start();
            Assert.Equal(new[] { "Alice", "Bob" }, Player.I.Ids);
            Assert.Equal("Hello, Bob", Text("WelcomeLabel"));
            Assert.Equal((4, 3), (Player.I.MaxAvailableLevel, Player.I.levelStars[2]));
            Assert.Equal("", Windows());
        }
    }
}
