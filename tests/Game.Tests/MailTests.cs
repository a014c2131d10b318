/*
 * Tests the mailbox screen and the mail content popup against the test server's four template
 * mails. The constructor empties the mail manager, enters the main scene, waits for the four mails
 * and opens the mailbox. Each test starts from the unread, unclaimed state. Tests check rows and
 * popups through screen dumps, and check the read, claim and pushed-mail requests through the
 * server log and the manager's state. `Read` is the shared way to open a row, wait for its read
 * reply when it was unread, and close it again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The mailbox after entering the main scene against the game server stand-in (its mail templates: four mails,
    // two unread), opened the way the host's `open ui_Mailbox` does.
    [Collection("Engine")]
    public class MailTests : GameServerTest
    {
        const string Box = "ui_Mailbox/Content/";
        const string Mail = "ui_MailboxContent/";
        /// <summary>
        /// The shared mail manager; every test reads its list to learn read and attachment state.
        /// </summary>
        readonly MyMailManager mails = MyMailManager.Instance;

        public MailTests()
        {
            // Starting from an empty list makes the count of 4 in the wait mean the server's list
            // has arrived. Without it, mails left over from an earlier test would satisfy the
            // wait.
            mails.InitMailList(new List<proto.t_mail_one>());
            Enter(() => mails.GetMailList().Count == 4);
            Open(UIConfig.ui_Mailbox);
        }

        // opens the mail of that row, waits for its read reply if it was unread, closes it by the mask
        void Read(int row)
        {
            // The read state must be taken before the click, because opening an unread mail marks
            // it read.
            bool unread = !mails.GetMailList()[row].HasRead();
            Do("click " + Box + "Item" + row);
            if (unread)
                Until(() => mails.GetMailList()[row].HasRead());
            // Clicking the popup mask closes the mail.
            Do("click UILayerMask_Popup/UIItem");
        }

        [Fact]
        public void TheMailboxShowsARowPerMailWithTitleSenderDateMarkAndFirstGoodsIcon()
        {
            // Opening the mailbox has already requested the list.
            Assert.Contains("recv 19001 m_mail_list_tos", ServerLog);
            string box = PlayerLoop.Screen(Box);
            Assert.Contains("Item0/Unread  \"未读\"", box);
            Assert.Contains("Item0/Title  \"欢迎来到游戏\"", box);
            Assert.Contains("Item0/Sender  \"发件人：系统\"", box);
            Assert.Contains("Item0/SendDate  \"2024年5月1日\"", box);
            Assert.Contains("Item0/Icon  sprite:Item1002", box);
            Assert.Contains("Item0/Color  sprite:equip_frame_3", box);
            Assert.Contains("Item1/Unread", box);
            Assert.DoesNotContain("Item1/Icon", box);       // gold only
            Assert.Contains("Item2/Read  \"已读\"", box);
            Assert.DoesNotContain("Item3/Icon", box);       // its first goods is coin
            Assert.Contains("Item3/Color  sprite:equip_frame_1", box);
        }

        [Fact]
        public void OpeningAnUnreadMailShowsItsBodyAndAwardsAndMarksTheRowRead()
        {
            Do("click " + Box + "Item0");
            string mail = PlayerLoop.Screen(Mail);
            Assert.Contains("Title  \"欢迎来到游戏\"", mail);
            Assert.Contains("Content  \"勇者，欢迎来到这片大陆！这里有无尽的地下城、强大的英雄和数不清的宝物等待\\n着你。\\n请收下这份见面礼。\"", mail);
            Assert.Contains("UIAwardItems/Icon  sprite:awardsmall_coin", mail);
            Assert.Contains("UIAwardItems/Count  \"x1000\"", mail);
            Assert.Contains("UIAwardItems#2/Count  \"x50\"", mail);
            Assert.Contains("UIAwardItems#3/GoodsIcon/Icon  sprite:Item1002", mail);
            Assert.Contains("UIAwardItems#4/Count  \"x5\"", mail);
            Assert.Contains("ButtonLabel  \"领取\"", mail);
            // Opening an unread mail sends a read request for its id, and the row shows as read
            // once the popup closes.
            Until(() => ServerLog.Contains("recv 19002 m_mail_read_tos {\"id\":1}") && mails.GetMailList()[0].HasRead());
            Do("click UILayerMask_Popup/UIItem");
            Assert.Contains("Item0/Read  \"已读\"", PlayerLoop.Screen(Box));
        }

        [Fact]
        public void TakingTheAttachmentsAppliesThePlayerChangeClearsThemAndClosesTheMail()
        {
            Do("click " + Box + "Item0", "click " + Mail + "Button");
            // The popup's button claims the attachments: the request carries the mail id, and the
            // mail then holds no attachments and closes.
            Until(() => ServerLog.Contains("recv 19003 m_mail_get_attachment_tos {\"id\":1}") && !mails.GetMailList()[0].HasAttachments());
            Assert.Null(PlayerLoop.Find("ui_MailboxContent"));
            // Coin goes from 100 to 1100 with the mail's x1000. Three pieces mean the log holds
            // two "recv 23001" entries.
            Until(() => PlayerInfo.Instance.coin == 1100 && ServerLog.Split("recv 23001").Length == 3);
            Assert.Equal(5050, PlayerInfo.Instance.gold);
            // With the attachments gone, the row loses its goods icon.
            Assert.DoesNotContain("Item0/Icon", PlayerLoop.Screen(Box));
        }

        [Fact]
        public void APushedMailLightsTheRedDotAndReadingTheLastUnreadPutsItOut()
        {
            List<TrackPointType> detected = new List<TrackPointType>();
            // The handler is removed in `finally`, so a failed assertion cannot leave it attached
            // for later tests.
            MyTrackPointManager.Instance.OnTrackDetect += detected.Add;
            try
            {
                Assert.True(mails.HasMailUnread());
                Read(0);
                // Two mails start unread, so reading row 0 still leaves one; only after row 1 does
                // the check turn false.
                Assert.True(mails.HasMailUnread());
                Read(1);
                Assert.False(mails.HasMailUnread());
                Assert.Contains(TrackPointType.Mailbox, detected);

                detected.Clear();
                // The pushed notice makes the manager fetch the list again, now with a fifth mail
                // that is unread.
                server.Execute("push m_mail_has_new_toc");
                Until(() => mails.GetMailList().Count == 5);
                Assert.True(mails.HasMailUnread());
                Assert.Contains(TrackPointType.Mailbox, detected);
                string box = PlayerLoop.Screen(Box);
                Assert.Contains("Item4/Unread", box);
                Assert.Contains("Item4/Title  \"好友的礼物\"", box);
                Assert.Contains("Item4/Icon  sprite:Item1003", box);
                Read(4);
                Assert.False(mails.HasMailUnread());
            }
            finally
            {
                MyTrackPointManager.Instance.OnTrackDetect -= detected.Add;
            }
        }

        [Fact]
        public void AReadMailWithoutAttachmentsOnlyClosesAndCoinGoodsCountAsCoin()
        {
            Do("click " + Box + "Item2");
            // A mail that is already read and has no attachments gets a different button label and
            // no attachment section, and its button only closes it.
            Assert.Contains("ButtonLabel  \"" + TestSetup.OverriddenText + "\"", PlayerLoop.Screen(Mail));
            Assert.Null(PlayerLoop.Find(Mail + "MailContent/Attachments"));
            Do("click " + Mail + "Button");
            Assert.Null(PlayerLoop.Find("ui_MailboxContent"));

            Do("click " + Box + "Item3");
            string mail = PlayerLoop.Screen(Mail);
            Assert.Contains("UIAwardItems/Icon  sprite:awardsmall_coin", mail);
            Assert.Contains("UIAwardItems/Count  \"x500\"", mail);
            Assert.Contains("UIAwardItems#2/GoodsIcon/Icon  sprite:Item5001", mail);
            Assert.DoesNotContain("UIAwardItems#3", mail);
            PlayerLoop.Wait(0.5f);
            // Neither read mail sent a read or claim request, even after half a second.
            Assert.DoesNotContain("recv 19002", ServerLog);
            Assert.DoesNotContain("recv 19003", ServerLog);
        }

        [Fact]
        public void AFailingReplyShowsItsServerNoticeAndLeavesTheMail()
        {
            // Failing replies for mail 2 show their notices and change nothing: its gold and
            // unread state stay as sent, and coin stays at 100.
            server.Execute("push m_mail_get_attachment_toc {\"result\":4,\"id\":2}");
            Until(() => MyUIManager.Instance.UI_TextTint.gameObject.activeSelf);
            Assert.Contains("钻石不足", PlayerLoop.Screen("UITextTint"));
            server.Execute("push m_mail_read_toc {\"result\":2,\"id\":2}");
            Until(() => PlayerLoop.Screen("UITextTint").Contains("操作失败"));
            Assert.Equal(100, mails.GetMailList()[1].content.gold);
            Assert.False(mails.GetMailList()[1].HasRead());
            Assert.Equal(100, PlayerInfo.Instance.coin);
        }
    }
}
