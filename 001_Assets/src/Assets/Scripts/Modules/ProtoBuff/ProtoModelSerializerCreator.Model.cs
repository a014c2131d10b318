using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoModelSerializerCreator : TypeModel
{
    static readonly Dictionary<Type, int> knownTypes;
    static Type[] types;

    protected override int GetKeyImpl(Type type)
    {
        int key;
        return knownTypes.TryGetValue(type, out key) ? key : -1;
    }

    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch (key)
        {
            case 180: Write((proto.m_guild_war_round2_challenge_toc)value, dest); break;
            case 181: Write((proto.m_guild_war_round2_challenge_result_tos)value, dest); break;
            case 182: Write((proto.m_guild_war_round2_challenge_result_toc)value, dest); break;
            case 183: Write((proto.m_guild_war_rank_tos)value, dest); break;
            case 184: Write((proto.m_guild_war_rank_toc)value, dest); break;
            case 404: Write((proto.m_growth_fund_state_tos)value, dest); break;
            case 405: Write((proto.m_growth_fund_state_toc)value, dest); break;
            case 406: Write((proto.m_growth_fund_get_award_tos)value, dest); break;
            case 407: Write((proto.m_growth_fund_get_award_toc)value, dest); break;
            case 408: Write((proto.m_growth_fund_buy_tos)value, dest); break;
            case 409: Write((proto.m_growth_fund_buy_toc)value, dest); break;
            case 410: Write((proto.t_login_award_state)value, dest); break;
            case 411: Write((proto.m_login_award_state_tos)value, dest); break;
            case 412: Write((proto.m_login_award_state_toc)value, dest); break;
            case 413: Write((proto.m_login_award_get_tos)value, dest); break;
            case 414: Write((proto.m_login_award_get_toc)value, dest); break;
            default: Write(value, dest); break;
        }
    }

    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch (key)
        {
            case 180: return Read((proto.m_guild_war_round2_challenge_toc)value, source);
            case 181: return Read((proto.m_guild_war_round2_challenge_result_tos)value, source);
            case 182: return Read((proto.m_guild_war_round2_challenge_result_toc)value, source);
            case 183: return Read((proto.m_guild_war_rank_tos)value, source);
            case 403: return Read((proto.t_growth_fund_state)value, source);
            case 404: return Read((proto.m_growth_fund_state_tos)value, source);
            case 405: return Read((proto.m_growth_fund_state_toc)value, source);
            case 406: return Read((proto.m_growth_fund_get_award_tos)value, source);
            case 407: return Read((proto.m_growth_fund_get_award_toc)value, source);
            case 408: return Read((proto.m_growth_fund_buy_tos)value, source);
            case 409: return Read((proto.m_growth_fund_buy_toc)value, source);
            case 410: return Read((proto.t_login_award_state)value, source);
            case 411: return Read((proto.m_login_award_state_tos)value, source);
            case 412: return Read((proto.m_login_award_state_toc)value, source);
            case 413: return Read((proto.m_login_award_get_tos)value, source);
            default: return Read(value, source, (types ??= knownTypes.OrderBy(p => p.Value).Select(p => p.Key).ToArray())[key]);
        }
    }

    sealed class Member
    {
        public int Tag;
        public bool Packed, Required;
        public Type Type, Item;
        public object Zero;
        public Func<object, object> Get;
        public Action<object, object> Set;
    }

    static readonly ConcurrentDictionary<Type, Member[]> members = new ConcurrentDictionary<Type, Member[]>();

    static Member[] Members(Type type)
    {
        return members.GetOrAdd(type, t => t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Select(m => new { m, p = m.GetCustomAttribute<ProtoMemberAttribute>() }).Where(x => x.p != null).OrderBy(x => x.p.Tag).Select(x =>
            {
                var f = x.m as FieldInfo;
                var q = x.m as PropertyInfo;
                var mt = f != null ? f.FieldType : q.PropertyType;
                return new Member
                {
                    Tag = x.p.Tag, Packed = x.p.IsPacked, Required = x.p.IsRequired, Type = mt,
                    Item = mt.IsGenericType && mt.GetGenericTypeDefinition() == typeof(List<>) ? mt.GetGenericArguments()[0] : null,
                    Zero = mt.IsValueType ? Activator.CreateInstance(mt) : null,
                    Get = f != null ? (Func<object, object>)f.GetValue : q.GetValue,
                    Set = f != null ? (Action<object, object>)f.SetValue : q.SetValue,
                };
            }).ToArray());
    }

    static WireType WireOf(Type t)
    {
        switch (t.IsEnum ? TypeCode.Int32 : Type.GetTypeCode(t))
        {
            case TypeCode.Single: return WireType.Fixed32;
            case TypeCode.Double: return WireType.Fixed64;
            case TypeCode.String: case TypeCode.Object: return WireType.String;
            default: return WireType.Variant;
        }
    }

    static T Read<T>(T a, ProtoReader b, Type type = null) where T : class
    {
        if (a == null) { a = (T)Activator.CreateInstance(type ?? typeof(T)); ProtoReader.NoteObject(a, b); }
        var ms = Members(a.GetType());
        int fNum;
        while ((fNum = b.ReadFieldHeader()) > 0)
        {
            var m = Array.Find(ms, x => x.Tag == fNum);
            if (m == null) { if (a is IExtensible e) b.AppendExtensionData(e); else b.SkipField(); }
            else if (m.Item == null) m.Set(a, ReadValue(m.Type, m.Get(a), b));
            else
            {
                var list = (IList)m.Get(a);
                if (list == null) m.Set(a, list = (IList)Activator.CreateInstance(m.Type));
                if (b.WireType != WireType.String || WireOf(m.Item) == WireType.String) { list.Add(ReadValue(m.Item, null, b)); continue; }
                SubItemToken token = ProtoReader.StartSubItem(b);
                while (ProtoReader.HasSubValue(WireOf(m.Item), b)) list.Add(ReadValue(m.Item, null, b));
                ProtoReader.EndSubItem(token, b);
            }
        }
        return a;
    }

    static object ReadValue(Type t, object old, ProtoReader b)
    {
        if (t.IsEnum) return Enum.ToObject(t, b.ReadInt32());
        switch (Type.GetTypeCode(t))
        {
            case TypeCode.Boolean: return b.ReadBoolean();
            case TypeCode.Int32: return b.ReadInt32();
            case TypeCode.UInt32: return b.ReadUInt32();
            case TypeCode.Int64: return b.ReadInt64();
            case TypeCode.UInt64: return b.ReadUInt64();
            case TypeCode.Single: return b.ReadSingle();
            case TypeCode.Double: return b.ReadDouble();
            case TypeCode.String: return b.ReadString();
            default: return ProtoReader.ReadObject(old, knownTypes[t], b);
        }
    }

    static void Write<T>(T a, ProtoWriter b) where T : class
    {
        foreach (var m in Members(a.GetType()))
        {
            var v = m.Get(a);
            if (v == null) continue;
            if (m.Item == null) { if (m.Required || !v.Equals(m.Zero)) WriteValue(m.Tag, m.Type, v, b); continue; }
            var list = (IList)v;
            bool packed = m.Packed && WireOf(m.Item) != WireType.String;
            if (packed && list.Count == 0) continue;
            SubItemToken token = default(SubItemToken);
            if (packed) { ProtoWriter.WriteFieldHeader(m.Tag, WireType.String, b); token = ProtoWriter.StartSubItem(null, b); ProtoWriter.SetPackedField(m.Tag, b); }
            foreach (var e in list) WriteValue(m.Tag, m.Item, e, b);
            if (packed) { ProtoWriter.ClearPackedField(m.Tag, b); ProtoWriter.EndSubItem(token, b); }
        }
        if (a is IExtensible x) ProtoWriter.AppendExtensionData(x, b);
    }

    static void WriteValue(int tag, Type t, object v, ProtoWriter b)
    {
        ProtoWriter.WriteFieldHeader(tag, WireOf(t), b);
        if (t.IsEnum) { ProtoWriter.WriteInt32(Convert.ToInt32(v), b); return; }
        switch (Type.GetTypeCode(t))
        {
            case TypeCode.Boolean: ProtoWriter.WriteBoolean((bool)v, b); break;
            case TypeCode.Int32: ProtoWriter.WriteInt32((int)v, b); break;
            case TypeCode.UInt32: ProtoWriter.WriteUInt32((uint)v, b); break;
            case TypeCode.Int64: ProtoWriter.WriteInt64((long)v, b); break;
            case TypeCode.UInt64: ProtoWriter.WriteUInt64((ulong)v, b); break;
            case TypeCode.Single: ProtoWriter.WriteSingle((float)v, b); break;
            case TypeCode.Double: ProtoWriter.WriteDouble((double)v, b); break;
            case TypeCode.String: ProtoWriter.WriteString((string)v, b); break;
            default: ProtoWriter.WriteObject(v, knownTypes[t], b); break;
        }
    }
}
