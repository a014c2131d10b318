/*
 * A protobuf-net TypeModel that reads and writes the proto message classes by reflection instead
 * of per-type generated code. Each contract type has an integer key in knownTypes. Serialize and
 * Deserialize switch on that key to call Write or Read, which work through the type's ProtoMember
 * fields and properties, cached per type by Members. Scalars go through WriteValue and ReadValue.
 * Lists are written packed or as one field per item, and nested messages recurse through
 * ProtoWriter.WriteObject and ProtoReader.ReadObject with their own key. Fields that Read does not
 * know are kept in the object's extension data, and Write puts them back after the known members.
 */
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
    /// <summary>
    /// Maps each contract type to its key, the number both switches below dispatch on and the
    /// number WriteObject and ReadObject are given for nested messages.
    /// </summary>
    static readonly Dictionary<Type, int> knownTypes;
    /// <summary>
    /// Filled lazily in Deserialize's default branch with the types sorted by key, so position i
    /// holds the type whose key is i only when the keys run 0, 1, 2 and so on without a gap.
    /// </summary>
    static Type[] types;

    /// <summary>
    /// A type that is not in knownTypes gets -1.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        int key;
        return knownTypes.TryGetValue(type, out key) ? key : -1;
    }

    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // The listed keys call Write with the concrete type as T. Any other key takes the default
        // with T as object, which writes the same members, because Write looks them up by the
        // runtime type.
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
        // When value is null, the listed cases let Read create typeof(T). The default branch has T
        // as object, so it passes the type found at position key in types instead.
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
            // For example, a key of 3 picks types[3], the fourth type in key order.
            default: return Read(value, source, (types ??= knownTypes.OrderBy(p => p.Value).Select(p => p.Key).ToArray())[key]);
        }
    }

    /// <summary>
    /// Reflection view of one ProtoMember field or property, built once per type by Members.
    /// </summary>
    sealed class Member
    {
        /// <summary>
        /// The field number written in the header and matched against incoming headers.
        /// </summary>
        public int Tag;
        /// <summary>
        /// Copies of the attribute's IsPacked and IsRequired. Packed only matters for lists,
        /// Required only for scalars.
        /// </summary>
        public bool Packed, Required;
        /// <summary>
        /// Item is the element type when Type is List&lt;T&gt; and null otherwise, and it decides
        /// whether Read and Write treat the member as a list.
        /// </summary>
        public Type Type, Item;
        /// <summary>
        /// The default of a value type (0, false, 0.0) or null for a reference type; Write leaves
        /// out a scalar equal to it unless Required.
        /// </summary>
        public object Zero;
        /// <summary>
        /// Wrap the FieldInfo or PropertyInfo accessors, so values pass boxed as object.
        /// </summary>
        public Func<object, object> Get;
        public Action<object, object> Set;
    }

    /// <summary>
    /// Holds the member tables per type. GetOrAdd keeps one table per type, even when several
    /// threads ask.
    /// </summary>
    static readonly ConcurrentDictionary<Type, Member[]> memberCache = new ConcurrentDictionary<Type, Member[]>();

    static Member[] Members(Type type)
    {
        // Takes public and non-public instance members, keeps those with ProtoMemberAttribute and
        // sorts them by Tag, which fixes the order Write emits fields in. Only List<T> counts as a
        // list; an array or any other collection member is handled as a single value.
        return memberCache.GetOrAdd(type, key => key.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Select(info => new { info, attribute = info.GetCustomAttribute<ProtoMemberAttribute>() }).Where(x => x.attribute != null).OrderBy(x => x.attribute.Tag).Select(x =>
            {
                var field = x.info as FieldInfo;
                var property = x.info as PropertyInfo;
                var memberType = field != null ? field.FieldType : property.PropertyType;
                return new Member
                {
                    Tag = x.attribute.Tag, Packed = x.attribute.IsPacked, Required = x.attribute.IsRequired, Type = memberType,
                    Item = memberType.IsGenericType && memberType.GetGenericTypeDefinition() == typeof(List<>) ? memberType.GetGenericArguments()[0] : null,
                    Zero = memberType.IsValueType ? Activator.CreateInstance(memberType) : null,
                    Get = field != null ? (Func<object, object>)field.GetValue : property.GetValue,
                    Set = field != null ? (Action<object, object>)field.SetValue : property.SetValue,
                };
            }).ToArray());
    }

    /// <summary>
    /// Enums count as Int32, so they are Variant. Float is Fixed32 and double Fixed64. Strings and
    /// any class (TypeCode.Object, which covers nested messages) are length-delimited. Bool and the
    /// integers fall to Variant. Read and Write also use this to decide whether list items can be
    /// packed.
    /// </summary>
    static WireType WireOf(Type type)
    {
        switch (type.IsEnum ? TypeCode.Int32 : Type.GetTypeCode(type))
        {
            case TypeCode.Single: return WireType.Fixed32;
            case TypeCode.Double: return WireType.Fixed64;
            case TypeCode.String: case TypeCode.Object: return WireType.String;
            default: return WireType.Variant;
        }
    }

    /// <summary>
    /// Fills obj from the reader until a field header of 0 marks the end of the message or
    /// sub-message. When obj is null, it first creates an instance and registers it with NoteObject
    /// before reading any field.
    /// </summary>
    static T Read<T>(T obj, ProtoReader reader, Type type = null) where T : class
    {
        if (obj == null) { obj = (T)Activator.CreateInstance(type ?? typeof(T)); ProtoReader.NoteObject(obj, reader); }
        var members = Members(obj.GetType());
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            // A linear search by tag for each field read, so fields may arrive in any order and a
            // tag may repeat.
            var member = Array.Find(members, m => m.Tag == fieldNumber);
            // An unknown tag is kept in extension data when the object is IExtensible, so Write
            // can emit it again; otherwise it is skipped. A scalar member is set from ReadValue,
            // which gets the current value so a nested message can be merged into.
            if (member == null) { if (obj is IExtensible extensible) reader.AppendExtensionData(extensible); else reader.SkipField(); }
            else if (member.Item == null) member.Set(obj, ReadValue(member.Type, member.Get(obj), reader));
            else
            {
                // List member: each field read appends to the existing list rather than replacing
                // it.
                var list = (IList)member.Get(obj);
                // A null list is created from the member's declared type.
                if (list == null) member.Set(obj, list = (IList)Activator.CreateInstance(member.Type));
                // A field that is not length-delimited, or whose items are themselves
                // length-delimited (strings, messages), holds exactly one item. For example, two
                // ints sent unpacked arrive as two fields with the same tag and append one item
                // each.
                if (reader.WireType != WireType.String || WireOf(member.Item) == WireType.String) { list.Add(ReadValue(member.Item, null, reader)); continue; }
                // Otherwise the field is a packed block. For example, one length-delimited field
                // holding the varints 3 and 5 appends 3, then 5, until the block is exhausted.
                SubItemToken token = ProtoReader.StartSubItem(reader);
                while (ProtoReader.HasSubValue(WireOf(member.Item), reader)) list.Add(ReadValue(member.Item, null, reader));
                // Closes the block so the outer loop resumes at the next field header.
                ProtoReader.EndSubItem(token, reader);
            }
        }
        // The object passed in, or the one created above when it was null.
        return obj;
    }

    /// <summary>
    /// Only the nested-message branch uses old, letting ReadObject merge into an existing object;
    /// every scalar branch returns a new value.
    /// </summary>
    static object ReadValue(Type type, object old, ProtoReader reader)
    {
        // Enums come off the wire as Int32 and are converted to the member's enum type.
        if (type.IsEnum) return Enum.ToObject(type, reader.ReadInt32());
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: return reader.ReadBoolean();
            case TypeCode.Int32: return reader.ReadInt32();
            case TypeCode.UInt32: return reader.ReadUInt32();
            case TypeCode.Int64: return reader.ReadInt64();
            case TypeCode.UInt64: return reader.ReadUInt64();
            case TypeCode.Single: return reader.ReadSingle();
            case TypeCode.Double: return reader.ReadDouble();
            case TypeCode.String: return reader.ReadString();
            // Nested message read with its own key; knownTypes[type] throws KeyNotFoundException
            // for a class that has no key.
            default: return ProtoReader.ReadObject(old, knownTypes[type], reader);
        }
    }

    /// <summary>
    /// Writes members in ascending tag order, as sorted by Members.
    /// </summary>
    static void Write<T>(T obj, ProtoWriter writer) where T : class
    {
        foreach (var member in Members(obj.GetType()))
        {
            var value = member.Get(obj);
            // A null string, message or list writes nothing at all.
            if (value == null) continue;
            // For example, an int of 0 or a false bool is left out unless Required. A non-null
            // string or message is always written, even when empty, because its Zero is null.
            if (member.Item == null) { if (member.Required || !value.Equals(member.Zero)) WriteValue(member.Tag, member.Type, value, writer); continue; }
            var list = (IList)value;
            // Only Variant and fixed-width items can be packed; a list of strings or messages
            // flagged packed is still written as one field per item.
            bool packed = member.Packed && WireOf(member.Item) != WireType.String;
            // An empty packed list writes nothing. An empty unpacked list also writes nothing,
            // because the loop below does not run.
            if (packed && list.Count == 0) continue;
            SubItemToken token = default(SubItemToken);
            // Writes one length-delimited header for the whole list, opens the block and marks the
            // tag as packed, so that the headers WriteValue writes for each item are not emitted
            // inside the block.
            if (packed) { ProtoWriter.WriteFieldHeader(member.Tag, WireType.String, writer); token = ProtoWriter.StartSubItem(null, writer); ProtoWriter.SetPackedField(member.Tag, writer); }
            foreach (var item in list) WriteValue(member.Tag, member.Item, item, writer);
            // Clears the packed mark before closing the block, in the reverse order from how it
            // was set.
            if (packed) { ProtoWriter.ClearPackedField(member.Tag, writer); ProtoWriter.EndSubItem(token, writer); }
        }
        // Unknown fields that Read kept go out after all known members.
        if (obj is IExtensible extensible) ProtoWriter.AppendExtensionData(extensible, writer);
    }

    static void WriteValue(int tag, Type type, object value, ProtoWriter writer)
    {
        // Uses the same WireOf as Read, so the wire type written matches what Read expects for the
        // member's type.
        ProtoWriter.WriteFieldHeader(tag, WireOf(type), writer);
        if (type.IsEnum) { ProtoWriter.WriteInt32(Convert.ToInt32(value), writer); return; }
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: ProtoWriter.WriteBoolean((bool)value, writer); break;
            case TypeCode.Int32: ProtoWriter.WriteInt32((int)value, writer); break;
            case TypeCode.UInt32: ProtoWriter.WriteUInt32((uint)value, writer); break;
            case TypeCode.Int64: ProtoWriter.WriteInt64((long)value, writer); break;
            case TypeCode.UInt64: ProtoWriter.WriteUInt64((ulong)value, writer); break;
            case TypeCode.Single: ProtoWriter.WriteSingle((float)value, writer); break;
            case TypeCode.Double: ProtoWriter.WriteDouble((double)value, writer); break;
            case TypeCode.String: ProtoWriter.WriteString((string)value, writer); break;
            // Nested message written under its own key; a class not in knownTypes throws here.
            default: ProtoWriter.WriteObject(value, knownTypes[type], writer); break;
        }
    }
}
