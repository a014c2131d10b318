/*
 * Checks that the game's own serializer model and protobuf-net's runtime model agree byte for byte
 * on game messages. Bytes and Read wrap one model's serialize and deserialize calls over a
 * MemoryStream. RoundTrip uses them to cross every writer with every reader. The message builders
 * fill nested and repeated fields, and the tests read these back from the returned copy. A last
 * test covers an extension field neither type declares and a type neither model knows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using proto;
using Xunit;

namespace Game.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Game is the game's model. Runtime is a protobuf-net model built by reflection and serves
        /// as the reference encoding.
        /// </summary>
        static readonly TypeModel Game = new ProtoModelSerializerCreator(), Runtime = RuntimeTypeModel.Create();

        static byte[] Bytes(TypeModel model, object msg)
        {
            var stream = new MemoryStream();
            model.Serialize(stream, msg);
            return stream.ToArray();
        }

        static T Read<T>(TypeModel model, byte[] data)
        {
            // With null as the target instance, the model creates a new T to fill.
            return (T)model.Deserialize(new MemoryStream(data), null, typeof(T));
        }

        // Writes with both models, reads each result with both; every copy re-encodes to protobuf-net's own bytes.
        static T RoundTrip<T>(T msg)
        {
            // Runtime's bytes are the reference, and Game must write exactly the same ones.
            var expected = Bytes(Runtime, msg);
            Assert.Equal(expected, Bytes(Game, msg));
            // Four pairings: Game or Runtime writing, and Game or Runtime reading. Each result is
            // re-encoded with Runtime, so a field that either side drops or alters changes the
            // bytes.
            foreach (var writer in new[] { Game, Runtime })
                foreach (var reader in new[] { Game, Runtime })
                    Assert.Equal(expected, Bytes(Runtime, Read<T>(reader, Bytes(writer, msg))));
            // The copy handed back for field checks is Game's reading of the reference bytes.
            return Read<T>(Game, expected);
        }

        static p_player Player(int exp, int coin) { return new p_player { exp = exp, coin = coin }; }

        static m_growth_fund_get_award_toc GrowthFundAward()
        {
            var msg = new m_growth_fund_get_award_toc { result = 1, award_id = 5 };
            // A repeated int list inside a repeated nested message.
            msg.state.Add(new t_growth_fund_state { state = 3, buy_level = 10, got_list = { 1, 2, 3 } });
            // Two player changes, exp 100 then exp 1; the test checks that this order survives.
            msg.player_change.AddRange(new[] { Player(100, 7), Player(1, 2) });
            return msg;
        }

        static m_guild_search_toc GuildSearch()
        {
            var msg = new m_guild_search_toc { search_str = "龙" };
            msg.guild_list.Add(new t_guild_list_one { guild_id = 7, guild_name = "Dragons", icon = 2, member_num = 10, member_max = 30, notice = "hi" });
            return msg;
        }

        [Fact]
        public void PrecompiledBodyRoundTrips()
        {
            var back = RoundTrip(GrowthFundAward());
            Assert.Equal(new[] { 1, 2, 3 }, back.state[0].got_list);
            Assert.Equal(new[] { 100, 1 }, back.player_change.ConvertAll(p => p.exp));

            var result = new m_guild_war_round2_challenge_result_tos { defend_id = 3, pos = 2, battle_result = 1, check_num = 9, attr_check = new p_attr_check { hero_id_list = { 4, 5 } } };
            result.attacker_hero_attr_list.Add(new p_hero_attr { hero_id = 4, hp = 80, energy = 1 });
            var guildWar = RoundTrip(result);
            Assert.Equal(new[] { 4, 5 }, guildWar.attr_check.hero_id_list);
            Assert.Equal(80, guildWar.attacker_hero_attr_list[0].hp);
        }

        [Fact]
        public void GenericReadWriteRoundTrips()
        {
            var maze = new m_maze_treasure_open_toc { result = 1 };
            maze.goods_type_list.Add(new p_goods_type_list { goods_tid = 1001, num = 2 });
            maze.maze_state.Add(new t_maze_state { pos = 3, score = 40, award_got_list = { 1, 2 }, remain_roll_times = 5, remail_fail_times = 1, finish = 1 });
            maze.player_change.Add(Player(9, 8));
            var back = RoundTrip(maze);
            Assert.Equal(new[] { 1, 2 }, back.maze_state[0].award_got_list);
            Assert.Equal(1001, back.goods_type_list[0].goods_tid);

            var guilds = RoundTrip(GuildSearch());
            Assert.Equal("龙", guilds.search_str);
            Assert.Equal("Dragons", guilds.guild_list[0].guild_name);
        }

        [ProtoContract]
        public class Outside : Extensible { [ProtoMember(1)] public int x = 1; }

        [Fact]
        public void UnknownFieldsSurviveAndForeignTypesAreRefused()
        {
            // Each built message gets field 99, which its type does not declare, set to 7.
            foreach (IExtensible msg in new IExtensible[] { GrowthFundAward(), GuildSearch() })
            {
                Extensible.AppendValue(msg, 99, 7);
                var data = Bytes(Runtime, msg);
                // Game reads what Runtime wrote. The unknown field must be kept and then written
                // out again unchanged.
                var back = (IExtensible)Game.Deserialize(new MemoryStream(data), null, msg.GetType());
                Assert.Equal(7, Extensible.GetValue<int>(back, 99));
                Assert.Equal(data, Bytes(Game, back));
            }

            // A runtime model that refuses to add types it has not been given; it is the reference
            // for how Game refuses them.
            var strict = RuntimeTypeModel.Create();
            strict.AutoAddMissingTypes = false;
            // Writing an Outside, and reading a short body as an Outside, must both fail in each
            // model with the same InvalidOperationException message.
            foreach (var action in new Func<TypeModel, object>[] { m => Bytes(m, new Outside()), m => Read<Outside>(m, new byte[] { 8, 1 }) })
                Assert.Equal(Assert.Throws<InvalidOperationException>(() => action(strict)).Message, Assert.Throws<InvalidOperationException>(() => action(Game)).Message);
        }
    }
}
