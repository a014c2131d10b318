/*
 * Encodes and decodes guild war round-two challenge messages and rank messages in protobuf wire
 * format, as static Write and Read overloads on a TypeModel subclass. Each Write emits its
 * message's fields as header-then-value pairs in ascending field-number order. It wraps every
 * nested message between StartSubItem and EndSubItem and finishes with any stored extension data.
 * Each Read loops over incoming headers until the reader reports none left, creates the target
 * object on the first field it sees, and dispatches by field number, so fields may arrive in any
 * order. Nested messages are handled by the Read or Write overload for their static type, and
 * fields with unknown numbers are kept as extension data so a decode followed by an encode carries
 * them along.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoModelSerializerCreator : TypeModel {
  /// <summary>
  /// Writes the round-two challenge reply. Scalar int fields are written on every call, including
  /// zeros. Each repeated field emits one header per element and nothing when its list is null.
  /// </summary>
  private static void Write(global::proto.m_guild_war_round2_challenge_toc obj, ProtoWriter writer) {
    // Exact type check: an instance of a derived class is rejected with an exception rather than
    // being serialized as if it were the base message.
    if(obj.GetType() != typeof(global::proto.m_guild_war_round2_challenge_toc)) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_round2_challenge_toc), obj.GetType());
    // A Variant header for field 1 is the single tag byte 8, that is (1 << 3) | 0. As a varint
    // int32, a value from 0 to 127 takes one byte while a negative value such as -1 takes ten.
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.result, writer);
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.defend_id, writer);
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.pos, writer);
    // Repeated ints are written unpacked, one header per value, so a list of [3, 7] produces field
    // 4 twice. An empty or null list writes nothing for field 4.
    if(obj.hero_ids != null) {
      foreach(int hero_id in obj.hero_ids) {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(hero_id, writer);
      }
    }
    // Field 5 follows the repeated field 4, so numbers stay in ascending order in the output even
    // though field 4 may contribute many headers.
    ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.time, writer);
    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.seed, writer);
    if(obj.defender_hero_list != null) {
      foreach(global::proto.p_hero item in obj.defender_hero_list) {
        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
        // The token brackets the nested message so that the length prefix a String wire type field
        // needs covers exactly the bytes written by the inner Write call. Every StartSubItem must
        // be paired with its EndSubItem.
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    if(obj.defender_hero_attr_list != null) {
      foreach(global::proto.p_hero_attr item in obj.defender_hero_attr_list) {
        ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    if(obj.attacker_hero_attr_list != null) {
      foreach(global::proto.p_hero_attr item in obj.attacker_hero_attr_list) {
        ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.buff_id, writer);
    ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.buff_id_attack, writer);
    if(obj.buff_state != null) {
      foreach(global::proto.t_guild_war_attacker_buff_state item in obj.buff_state) {
        ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.buff_id2, writer);
    if(obj.guard_info != null) {
      foreach(global::proto.t_guild_war_guard_info item in obj.guard_info) {
        ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    // Re-emits fields that a previous Read stored as extension data, placed after all known
    // fields.
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Decodes the challenge reply into obj, or into a new instance when obj is null. Scalar fields
  /// that are absent from the input keep whatever value obj already had.
  /// </summary>
  private static global::proto.m_guild_war_round2_challenge_toc Read(global::proto.m_guild_war_round2_challenge_toc obj, ProtoReader reader) {
    int fieldNumber;
    // ReadFieldHeader returns 0 once the current message or sub-item is exhausted, which ends the
    // loop. Each continue goes straight to the next header.
    while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber) {
      case 1: {
        // The object is created lazily inside every case, so input with at least one field of any
        // number produces an instance. NoteObject registers that new instance with the reader
        // before this case assigns its field.
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.result = reader.ReadInt32();
        continue;
      }
      case 2: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.defend_id = reader.ReadInt32();
        continue;
      }
      case 3: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.pos = reader.ReadInt32();
        continue;
      }
      // Field 4 may arrive in either the unpacked or the packed encoding, and both branches below
      // are accepted.
      case 4: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        List<int> hero_ids = obj.hero_ids;
        if(hero_ids == null) hero_ids = new List<int>();
        // A non-String wire type means unpacked values. The do/while reads one int, then
        // TryReadFieldHeader consumes the next header only when it is field 4 again. A run of
        // three consecutive field-4 entries is read in this one pass, and any other header is left
        // for the outer loop.
        if(reader.WireType != WireType.String) {
          do {
            hero_ids.Add(reader.ReadInt32());
          } while(reader.TryReadFieldHeader(fieldNumber));
        } else {
          // The String wire type means packed form: one length-delimited block holding several
          // varints, read until HasSubValue reports the block is used up. For example, a block of
          // bytes 03 07 yields 3 and then 7.
          SubItemToken token = ProtoReader.StartSubItem(reader);
          while(ProtoReader.HasSubValue(WireType.Variant, reader)) hero_ids.Add(reader.ReadInt32());
          ProtoReader.EndSubItem(token, reader);
        }
        continue;
      }
      case 5: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.time = reader.ReadInt32();
        continue;
      }
      case 6: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.seed = reader.ReadInt32();
        continue;
      }
      case 7: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.p_hero> defender_hero_list = obj.defender_hero_list;
        if(defender_hero_list == null) defender_hero_list = new List<global::proto.p_hero>();
        // Repeated messages are expected one per header. Each element is read as its own sub-item
        // starting from null, so every entry is a fresh p_hero instance, and the loop keeps going
        // while the next header is still field 7.
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.p_hero item = Read((global::proto.p_hero) null, reader);
          ProtoReader.EndSubItem(token, reader);
          defender_hero_list.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      case 8: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.p_hero_attr> defender_hero_attr_list = obj.defender_hero_attr_list;
        if(defender_hero_attr_list == null) defender_hero_attr_list = new List<global::proto.p_hero_attr>();
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr item = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token, reader);
          defender_hero_attr_list.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      case 9: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.p_hero_attr> attacker_hero_attr_list = obj.attacker_hero_attr_list;
        if(attacker_hero_attr_list == null) attacker_hero_attr_list = new List<global::proto.p_hero_attr>();
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr item = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token, reader);
          attacker_hero_attr_list.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      case 10: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.buff_id = reader.ReadInt32();
        continue;
      }
      case 11: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.buff_id_attack = reader.ReadInt32();
        continue;
      }
      case 12: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.t_guild_war_attacker_buff_state> buff_state = obj.buff_state;
        if(buff_state == null) buff_state = new List<global::proto.t_guild_war_attacker_buff_state>();
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.t_guild_war_attacker_buff_state item = Read((global::proto.t_guild_war_attacker_buff_state) null, reader);
          ProtoReader.EndSubItem(token, reader);
          buff_state.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      case 13: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.buff_id2 = reader.ReadInt32();
        continue;
      }
      case 14: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.t_guild_war_guard_info> guard_info = obj.guard_info;
        if(guard_info == null) guard_info = new List<global::proto.t_guild_war_guard_info>();
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.t_guild_war_guard_info item = Read((global::proto.t_guild_war_guard_info) null, reader);
          ProtoReader.EndSubItem(token, reader);
          guard_info.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      // Unknown field numbers fall here.
      default: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        // The unknown field's bytes are stored on obj as extension data, which the matching Write
        // appends again later. The break leaves only the switch, so the while loop goes on to the
        // next header.
        reader.AppendExtensionData(obj);
        break;
      }
    }
    // Input with no fields at all, such as a zero-length sub-item, never enters a case. This step
    // still returns a new empty instance in that case instead of null.
    if(obj == null) {
      obj = new global::proto.m_guild_war_round2_challenge_toc();
      ProtoReader.NoteObject(obj, reader);
    }
    return obj;
  }
  /// <summary>
  /// Encodes the challenge result message. Its fields are three ints, two repeated hero attribute
  /// lists, a check number and one optional nested message.
  /// </summary>
  private static void Write(global::proto.m_guild_war_round2_challenge_result_tos obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::proto.m_guild_war_round2_challenge_result_tos)) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_round2_challenge_result_tos), obj.GetType());
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.defend_id, writer);
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.pos, writer);
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.battle_result, writer);
    if(obj.defender_hero_attr_list != null) {
      foreach(global::proto.p_hero_attr item in obj.defender_hero_attr_list) {
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    if(obj.attacker_hero_attr_list != null) {
      foreach(global::proto.p_hero_attr item in obj.attacker_hero_attr_list) {
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.check_num, writer);
    global::proto.p_attr_check attr_check = obj.attr_check;
    // A single nested message is written only when present, so a null attr_check produces no field
    // 7. The int fields around it are written on every call.
    if(attr_check != null) {
      ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
      SubItemToken token = ProtoWriter.StartSubItem(attr_check, writer);
      Write(attr_check, writer);
      ProtoWriter.EndSubItem(token, writer);
    }
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Decodes the challenge result message with the same lazy creation and header loop as the reply
  /// reader above.
  /// </summary>
  private static global::proto.m_guild_war_round2_challenge_result_tos Read(global::proto.m_guild_war_round2_challenge_result_tos obj, ProtoReader reader) {
    int fieldNumber;
    while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber) {
      case 1: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.defend_id = reader.ReadInt32();
        continue;
      }
      case 2: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.pos = reader.ReadInt32();
        continue;
      }
      case 3: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.battle_result = reader.ReadInt32();
        continue;
      }
      case 4: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.p_hero_attr> defender_hero_attr_list = obj.defender_hero_attr_list;
        if(defender_hero_attr_list == null) defender_hero_attr_list = new List<global::proto.p_hero_attr>();
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr item = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token, reader);
          defender_hero_attr_list.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      case 5: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        List<global::proto.p_hero_attr> attacker_hero_attr_list = obj.attacker_hero_attr_list;
        if(attacker_hero_attr_list == null) attacker_hero_attr_list = new List<global::proto.p_hero_attr>();
        do {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr item = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token, reader);
          attacker_hero_attr_list.Add(item);
        } while(reader.TryReadFieldHeader(fieldNumber));
        continue;
      }
      case 6: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.check_num = reader.ReadInt32();
        continue;
      }
      case 7: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        // A singular nested message uses the same sub-item bracketing as list elements, but only
        // one instance is read per header.
        SubItemToken token = ProtoReader.StartSubItem(reader);
        // The existing attr_check is passed in, so when field 7 appears more than once the later
        // occurrence is read into the same instance instead of replacing it. This matches
        // protobuf's merge rule for singular messages.
        global::proto.p_attr_check attr_check = Read(obj.attr_check, reader);
        ProtoReader.EndSubItem(token, reader);
        // A null result is never stored, so an attr_check already on obj is not cleared.
        if(attr_check != null) {
          obj.attr_check = attr_check;
        }
        continue;
      }
      default: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(obj, reader);
        }
        reader.AppendExtensionData(obj);
        break;
      }
    }
    if(obj == null) {
      obj = new global::proto.m_guild_war_round2_challenge_result_tos();
      ProtoReader.NoteObject(obj, reader);
    }
    return obj;
  }
  /// <summary>
  /// Encodes the short result reply: four int fields, each written on every call even when zero,
  /// followed by any extension data.
  /// </summary>
  private static void Write(global::proto.m_guild_war_round2_challenge_result_toc obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::proto.m_guild_war_round2_challenge_result_toc)) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_round2_challenge_result_toc), obj.GetType());
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.result, writer);
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.defend_id, writer);
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.pos, writer);
    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.battle_result, writer);
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// Reads those four ints in any order. Any other field number is kept as extension data.
  /// </summary>
  private static global::proto.m_guild_war_round2_challenge_result_toc Read(global::proto.m_guild_war_round2_challenge_result_toc obj, ProtoReader reader) {
    int fieldNumber;
    while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber) {
      case 1: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.result = reader.ReadInt32();
        continue;
      }
      case 2: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.defend_id = reader.ReadInt32();
        continue;
      }
      case 3: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.pos = reader.ReadInt32();
        continue;
      }
      case 4: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        obj.battle_result = reader.ReadInt32();
        continue;
      }
      default: {
        if(obj == null) {
          obj = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(obj, reader);
        }
        reader.AppendExtensionData(obj);
        break;
      }
    }
    if(obj == null) {
      obj = new global::proto.m_guild_war_round2_challenge_result_toc();
      ProtoReader.NoteObject(obj, reader);
    }
    return obj;
  }
  /// <summary>
  /// The rank request declares no fields, so only previously stored extension data is written. An
  /// instance with no extension data produces zero bytes.
  /// </summary>
  private static void Write(global::proto.m_guild_war_rank_tos obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::proto.m_guild_war_rank_tos)) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_rank_tos), obj.GetType());
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  /// <summary>
  /// With no known field numbers, every header read here is treated as unknown and stored as
  /// extension data on the lazily created instance.
  /// </summary>
  private static global::proto.m_guild_war_rank_tos Read(global::proto.m_guild_war_rank_tos obj, ProtoReader reader) {
    int fieldNumber;
    while((fieldNumber = reader.ReadFieldHeader()) > 0) {
      if(obj == null) {
        obj = new global::proto.m_guild_war_rank_tos();
        ProtoReader.NoteObject(obj, reader);
      }
      reader.AppendExtensionData(obj);
    }
    // As in the other readers, empty input still yields a new instance.
    if(obj == null) {
      obj = new global::proto.m_guild_war_rank_tos();
      ProtoReader.NoteObject(obj, reader);
    }
    return obj;
  }
  /// <summary>
  /// Encodes the rank reply: a result int written on every call, then one length-delimited field-2
  /// entry per rank entry. A list of five entries emits five field-2 headers.
  /// </summary>
  private static void Write(global::proto.m_guild_war_rank_toc obj, ProtoWriter writer) {
    if(obj.GetType() != typeof(global::proto.m_guild_war_rank_toc)) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_rank_toc), obj.GetType());
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(obj.result, writer);
    if(obj.rank_list != null) {
      foreach(global::proto.t_guild_war_rank_one item in obj.rank_list) {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(item, writer);
        Write(item, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    // Extension data goes last, after the rank entries.
    ProtoWriter.AppendExtensionData(obj, writer);
  }
}
