/*
 * Tests the net manager's round trip with the test game server: a request's reply is parsed and
 * handled on the test's own thread, a server push reaches its model, and a refused or dropped
 * connection shows the fatal message. After connecting, the constructor replaces the activity and
 * guild controllers with subclasses. For one packet type each, these subclasses return a model
 * that stores the parsed message and the thread id of `Update` in static fields. `Dispose` puts
 * the original controllers back. Tests reset those statics first, then poll them.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using mypacket;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // MyNetManager against the game server stand-in on a free loopback port. The controllers of the growth fund and
    // guild replies are replaced by ones whose models record what they parsed and where Update ran.
    [Collection("Engine")]
    public class NetworkTests : GameServerTest
    {
        /// <summary>
        /// Each closed generic type has its own static fields, so the fund and guild recordings
        /// never overwrite each other.
        /// </summary>
        class RecordingModel<T> : model.Model
        {
            public static T Message;
            public static int UpdateThread;

            public override void setData(MemoryStream stream)
            {
                // Deserializes the packet body into T with the net manager's own serializer, and
                // keeps it for the test to read.
                Message = (T)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, null, typeof(T));
            }

            public override bool Update()
            {
                // Records the thread that ran `Update`, so a test can compare it with its own
                // thread.
                UpdateThread = Environment.CurrentManagedThreadId;
                return false;
            }
        }

        class RecordingActivityController : control.ActivityController
        {
            public override model.Model PaketMessageHandler(PacketType eType)
            {
                // Only the growth-fund award reply is redirected; every other packet type falls
                // through to the original handling.
                return eType == PacketType.Growth_Fund_Get_Award ? new RecordingModel<proto.m_growth_fund_get_award_toc>() : base.PaketMessageHandler(eType);
            }
        }

        class RecordingGuildController : control.GuildController
        {
            public override model.Model PaketMessageHandler(PacketType eType)
            {
                return eType == PacketType.Guild_Apply_Succ ? new RecordingModel<proto.m_guild_apply_succ_toc>() : base.PaketMessageHandler(eType);
            }
        }

        readonly control.ActivityController activity;
        readonly control.GuildController guild;

        public NetworkTests()
        {
            Connect();
            activity = net.activitycontroller;
            guild = net.guildController;
            // The originals are kept so that `Dispose` can restore them before the base cleanup.
            net.activitycontroller = new RecordingActivityController();
            net.guildController = new RecordingGuildController();
        }

        public override void Dispose()
        {
            net.activitycontroller = activity;
            net.guildController = guild;
            base.Dispose();
        }

        static UITopTint Banner { get { return mySingleton<MyUIManager>.Instance.UI_TopTint; } }
        static UIFatalMessage Fatal { get { return mySingleton<MyUIManager>.Instance.UI_FatalMessage; } }

        [Fact]
        public void RequestReachesServerAndItsReplyRunsOnTheMainThread()
        {
            RecordingModel<proto.m_growth_fund_get_award_toc>.Message = null;
            RecordingModel<proto.m_growth_fund_get_award_toc>.UpdateThread = 0;
            net.Send((ushort)PacketType.Growth_Fund_Get_Award, new proto.m_growth_fund_get_award_tos { award_id = 5 }, true);
            // Right after the send, the top banner is already showing; once the reply has been
            // handled it is hidden again.
            Assert.True(Banner.gameObject.activeSelf);

            Assert.True(PlayerLoop.WaitUntil(() => RecordingModel<proto.m_growth_fund_get_award_toc>.UpdateThread != 0 && RecordingModel<proto.m_growth_fund_get_award_toc>.Message != null, 10f));
            Assert.Contains("recv 30002 m_growth_fund_get_award_tos {\"award_id\":5}", ServerLog);
            proto.m_growth_fund_get_award_toc toc = RecordingModel<proto.m_growth_fund_get_award_toc>.Message;
            Assert.Equal(5, toc.award_id);      // copied from the request
            Assert.Equal(1, toc.result);        // from the template
            // The reply was handled on the same thread that runs the test and pumps `PlayerLoop`.
            Assert.Equal(Environment.CurrentManagedThreadId, RecordingModel<proto.m_growth_fund_get_award_toc>.UpdateThread);
            Assert.False(Banner.gameObject.activeSelf);
            Assert.False(Fatal.gameObject.activeSelf);
        }

        [Fact]
        public void PushedTocGoesToItsModel()
        {
            RecordingModel<proto.m_guild_apply_succ_toc>.Message = null;
            net.Send((ushort)PacketType.Guild_Info, false);     // connects (the stand-in answers: no guild)
            Assert.True(PlayerLoop.WaitUntil(() => ServerLog.Contains("recv 22001"), 10f), ServerLog);

            // The server confirms the push with the packet id of the guild reply.
            Assert.StartsWith("pushed 22007", server.Execute("push m_guild_apply_succ_toc {\"guild_id\":7,\"guild_name\":\"龙\"}"));
            Assert.True(PlayerLoop.WaitUntil(() => RecordingModel<proto.m_guild_apply_succ_toc>.Message != null, 10f));
            Assert.Equal(7, RecordingModel<proto.m_guild_apply_succ_toc>.Message.guild_id);
            Assert.Equal("龙", RecordingModel<proto.m_guild_apply_succ_toc>.Message.guild_name);
        }

        [Fact]
        public void RefusedConnectionShowsTheFatalMessage()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            // Binding port 0 obtains a free port, and stopping the listener at once leaves that
            // port refusing connections.
            net.port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            net.Send((ushort)PacketType.Growth_Fund_Get_Award, new proto.m_growth_fund_get_award_tos { award_id = 1 }, true);
            Assert.True(PlayerLoop.WaitUntil(() => Fatal.gameObject.activeSelf, 10f));
            // A refused connection shows the localized gateway failure text, and the banner is
            // hidden again.
            Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_failed"), Fatal.Text.text);
            Assert.False(Banner.gameObject.activeSelf);
            PlayerLoop.Wait(1f);
        }

        [Fact]
        public void ServerClosingTheConnectionShowsTheFatalMessage()
        {
            net.Send((ushort)PacketType.Guild_Info, false);
            Assert.True(PlayerLoop.WaitUntil(() => ServerLog.Contains("recv 22001"), 10f), ServerLog);

            // Stopping the server closes the live connection opened by the guild request, and that
            // drop must also show the fatal message.
            server.Stop();
            Assert.True(PlayerLoop.WaitUntil(() => Fatal.gameObject.activeSelf, 10f));
            Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetSysText("gateway_failed"), Fatal.Text.text);
            PlayerLoop.Wait(1f);
        }
    }
}
