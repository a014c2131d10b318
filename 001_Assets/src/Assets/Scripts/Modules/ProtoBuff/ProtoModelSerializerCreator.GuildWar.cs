using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtoModelSerializerCreator : TypeModel {
  private static void Write(global::proto.m_guild_war_round2_challenge_toc obj, ProtoWriter writer) {
    if((obj.GetType() != typeof(global::proto.m_guild_war_round2_challenge_toc))) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_round2_challenge_toc), obj.GetType());
    int num = default(int);
    List<int> hero_ids = default(List<int>);
    List<global::proto.p_hero> defender_hero_list = default(List<global::proto.p_hero>);
    List<global::proto.p_hero_attr> defender_hero_attr_list = default(List<global::proto.p_hero_attr>);
    List<global::proto.p_hero_attr> attacker_hero_attr_list = default(List<global::proto.p_hero_attr>);
    List<global::proto.t_guild_war_attacker_buff_state> buff_state = default(List<global::proto.t_guild_war_attacker_buff_state>);
    List<global::proto.t_guild_war_guard_info> guard_info = default(List<global::proto.t_guild_war_guard_info>);
    num = obj.result;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.defend_id;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.pos;
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    hero_ids = obj.hero_ids;
    if(hero_ids != null) {
      List<int>.Enumerator en = hero_ids.GetEnumerator();
      while(en.MoveNext()) {
        num = en.Current;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(num, writer);
      }
    }
    num = obj.time;
    ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.seed;
    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    defender_hero_list = obj.defender_hero_list;
    if(defender_hero_list != null) {
      List<global::proto.p_hero>.Enumerator en0 = defender_hero_list.GetEnumerator();
      while(en0.MoveNext()) {
        global::proto.p_hero val = en0.Current;
        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    defender_hero_attr_list = obj.defender_hero_attr_list;
    if(defender_hero_attr_list != null) {
      List<global::proto.p_hero_attr>.Enumerator en1 = defender_hero_attr_list.GetEnumerator();
      while(en1.MoveNext()) {
        global::proto.p_hero_attr val0 = en1.Current;
        ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
        SubItemToken token0 = ProtoWriter.StartSubItem(val0, writer);
        Write(val0, writer);
        ProtoWriter.EndSubItem(token0, writer);
      }
    }
    attacker_hero_attr_list = obj.attacker_hero_attr_list;
    if(attacker_hero_attr_list != null) {
      List<global::proto.p_hero_attr>.Enumerator en2 = attacker_hero_attr_list.GetEnumerator();
      while(en2.MoveNext()) {
        global::proto.p_hero_attr val1 = en2.Current;
        ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
        SubItemToken token1 = ProtoWriter.StartSubItem(val1, writer);
        Write(val1, writer);
        ProtoWriter.EndSubItem(token1, writer);
      }
    }
    num = obj.buff_id;
    ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.buff_id_attack;
    ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    buff_state = obj.buff_state;
    if(buff_state != null) {
      List<global::proto.t_guild_war_attacker_buff_state>.Enumerator en3 = buff_state.GetEnumerator();
      while(en3.MoveNext()) {
        global::proto.t_guild_war_attacker_buff_state val2 = en3.Current;
        ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
        SubItemToken token2 = ProtoWriter.StartSubItem(val2, writer);
        Write(val2, writer);
        ProtoWriter.EndSubItem(token2, writer);
      }
    }
    num = obj.buff_id2;
    ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    guard_info = obj.guard_info;
    if(guard_info != null) {
      List<global::proto.t_guild_war_guard_info>.Enumerator en4 = guard_info.GetEnumerator();
      while(en4.MoveNext()) {
        global::proto.t_guild_war_guard_info val3 = en4.Current;
        ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
        SubItemToken token3 = ProtoWriter.StartSubItem(val3, writer);
        Write(val3, writer);
        ProtoWriter.EndSubItem(token3, writer);
      }
    }
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  private static global::proto.m_guild_war_round2_challenge_toc Read(global::proto.m_guild_war_round2_challenge_toc obj, ProtoReader reader) {
    int num;
    while((num = reader.ReadFieldHeader()) > 0) switch(num) {
      case 1: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val, reader);
          obj = val;
        }
        num = reader.ReadInt32();
        obj.result = num;
        continue;
      }
      case 2: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val0 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val0, reader);
          obj = val0;
        }
        num = reader.ReadInt32();
        obj.defend_id = num;
        continue;
      }
      case 3: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val1 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val1, reader);
          obj = val1;
        }
        num = reader.ReadInt32();
        obj.pos = num;
        continue;
      }
      case 4: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val2 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val2, reader);
          obj = val2;
        }
        List<int> hero_ids = obj.hero_ids;
        if(hero_ids == null) hero_ids = new List<int>();
        if((reader.WireType != WireType.String)) {
          int fieldHeader = reader.FieldNumber;
          do {
            hero_ids.Add(reader.ReadInt32());
          } while(reader.TryReadFieldHeader(fieldHeader));
        } else {
          SubItemToken token = ProtoReader.StartSubItem(reader);
          while(ProtoReader.HasSubValue(WireType.Variant, reader)) hero_ids.Add(reader.ReadInt32());
          ProtoReader.EndSubItem(token, reader);
        }
        continue;
      }
      case 5: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val3 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val3, reader);
          obj = val3;
        }
        num = reader.ReadInt32();
        obj.time = num;
        continue;
      }
      case 6: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val4 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val4, reader);
          obj = val4;
        }
        num = reader.ReadInt32();
        obj.seed = num;
        continue;
      }
      case 7: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val5 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val5, reader);
          obj = val5;
        }
        List<global::proto.p_hero> defender_hero_list = obj.defender_hero_list;
        if(defender_hero_list == null) defender_hero_list = new List<global::proto.p_hero>();
        num = reader.FieldNumber;
        do {
          List<global::proto.p_hero> list = defender_hero_list;
          SubItemToken token0 = ProtoReader.StartSubItem(reader);
          global::proto.p_hero val6 = Read((global::proto.p_hero) null, reader);
          ProtoReader.EndSubItem(token0, reader);
          list.Add(val6);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      case 8: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val7 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val7, reader);
          obj = val7;
        }
        List<global::proto.p_hero_attr> defender_hero_attr_list = obj.defender_hero_attr_list;
        if(defender_hero_attr_list == null) defender_hero_attr_list = new List<global::proto.p_hero_attr>();
        num = reader.FieldNumber;
        do {
          List<global::proto.p_hero_attr> list = defender_hero_attr_list;
          SubItemToken token1 = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr val8 = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token1, reader);
          list.Add(val8);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      case 9: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val9 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val9, reader);
          obj = val9;
        }
        List<global::proto.p_hero_attr> attacker_hero_attr_list = obj.attacker_hero_attr_list;
        if(attacker_hero_attr_list == null) attacker_hero_attr_list = new List<global::proto.p_hero_attr>();
        num = reader.FieldNumber;
        do {
          List<global::proto.p_hero_attr> list = attacker_hero_attr_list;
          SubItemToken token2 = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr val10 = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token2, reader);
          list.Add(val10);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      case 10: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val11 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val11, reader);
          obj = val11;
        }
        num = reader.ReadInt32();
        obj.buff_id = num;
        continue;
      }
      case 11: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val12 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val12, reader);
          obj = val12;
        }
        num = reader.ReadInt32();
        obj.buff_id_attack = num;
        continue;
      }
      case 12: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val13 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val13, reader);
          obj = val13;
        }
        List<global::proto.t_guild_war_attacker_buff_state> buff_state = obj.buff_state;
        if(buff_state == null) buff_state = new List<global::proto.t_guild_war_attacker_buff_state>();
        num = reader.FieldNumber;
        do {
          List<global::proto.t_guild_war_attacker_buff_state> list = buff_state;
          SubItemToken token3 = ProtoReader.StartSubItem(reader);
          global::proto.t_guild_war_attacker_buff_state val14 = Read((global::proto.t_guild_war_attacker_buff_state) null, reader);
          ProtoReader.EndSubItem(token3, reader);
          list.Add(val14);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      case 13: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val15 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val15, reader);
          obj = val15;
        }
        num = reader.ReadInt32();
        obj.buff_id2 = num;
        continue;
      }
      case 14: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val16 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val16, reader);
          obj = val16;
        }
        List<global::proto.t_guild_war_guard_info> guard_info = obj.guard_info;
        if(guard_info == null) guard_info = new List<global::proto.t_guild_war_guard_info>();
        num = reader.FieldNumber;
        do {
          List<global::proto.t_guild_war_guard_info> list = guard_info;
          SubItemToken token4 = ProtoReader.StartSubItem(reader);
          global::proto.t_guild_war_guard_info val17 = Read((global::proto.t_guild_war_guard_info) null, reader);
          ProtoReader.EndSubItem(token4, reader);
          list.Add(val17);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      default: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_toc val18 = new global::proto.m_guild_war_round2_challenge_toc();
          ProtoReader.NoteObject(val18, reader);
          obj = val18;
        }
        reader.AppendExtensionData(obj);
        break;
      }
    }
    if((obj == null)) {
      global::proto.m_guild_war_round2_challenge_toc val19 = new global::proto.m_guild_war_round2_challenge_toc();
      ProtoReader.NoteObject(val19, reader);
      obj = val19;
    }
    return obj;
  }
  private static void Write(global::proto.m_guild_war_round2_challenge_result_tos obj, ProtoWriter writer) {
    if((obj.GetType() != typeof(global::proto.m_guild_war_round2_challenge_result_tos))) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_round2_challenge_result_tos), obj.GetType());
    int num = default(int);
    List<global::proto.p_hero_attr> defender_hero_attr_list = default(List<global::proto.p_hero_attr>);
    List<global::proto.p_hero_attr> attacker_hero_attr_list = default(List<global::proto.p_hero_attr>);
    num = obj.defend_id;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.pos;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.battle_result;
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    defender_hero_attr_list = obj.defender_hero_attr_list;
    if(defender_hero_attr_list != null) {
      List<global::proto.p_hero_attr>.Enumerator en = defender_hero_attr_list.GetEnumerator();
      while(en.MoveNext()) {
        global::proto.p_hero_attr val = en.Current;
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    attacker_hero_attr_list = obj.attacker_hero_attr_list;
    if(attacker_hero_attr_list != null) {
      List<global::proto.p_hero_attr>.Enumerator en0 = attacker_hero_attr_list.GetEnumerator();
      while(en0.MoveNext()) {
        global::proto.p_hero_attr val0 = en0.Current;
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        SubItemToken token0 = ProtoWriter.StartSubItem(val0, writer);
        Write(val0, writer);
        ProtoWriter.EndSubItem(token0, writer);
      }
    }
    num = obj.check_num;
    ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    global::proto.p_attr_check attr_check = obj.attr_check;
    if(attr_check != null) {
      ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
      SubItemToken token1 = ProtoWriter.StartSubItem(attr_check, writer);
      Write(attr_check, writer);
      ProtoWriter.EndSubItem(token1, writer);
    }
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  private static global::proto.m_guild_war_round2_challenge_result_tos Read(global::proto.m_guild_war_round2_challenge_result_tos obj, ProtoReader reader) {
    int num;
    while((num = reader.ReadFieldHeader()) > 0) switch(num) {
      case 1: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val, reader);
          obj = val;
        }
        num = reader.ReadInt32();
        obj.defend_id = num;
        continue;
      }
      case 2: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val0 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val0, reader);
          obj = val0;
        }
        num = reader.ReadInt32();
        obj.pos = num;
        continue;
      }
      case 3: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val1 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val1, reader);
          obj = val1;
        }
        num = reader.ReadInt32();
        obj.battle_result = num;
        continue;
      }
      case 4: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val2 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val2, reader);
          obj = val2;
        }
        List<global::proto.p_hero_attr> defender_hero_attr_list = obj.defender_hero_attr_list;
        if(defender_hero_attr_list == null) defender_hero_attr_list = new List<global::proto.p_hero_attr>();
        num = reader.FieldNumber;
        do {
          List<global::proto.p_hero_attr> list = defender_hero_attr_list;
          SubItemToken token = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr val3 = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token, reader);
          list.Add(val3);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      case 5: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val4 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val4, reader);
          obj = val4;
        }
        List<global::proto.p_hero_attr> attacker_hero_attr_list = obj.attacker_hero_attr_list;
        if(attacker_hero_attr_list == null) attacker_hero_attr_list = new List<global::proto.p_hero_attr>();
        num = reader.FieldNumber;
        do {
          List<global::proto.p_hero_attr> list = attacker_hero_attr_list;
          SubItemToken token0 = ProtoReader.StartSubItem(reader);
          global::proto.p_hero_attr val5 = Read((global::proto.p_hero_attr) null, reader);
          ProtoReader.EndSubItem(token0, reader);
          list.Add(val5);
        } while(reader.TryReadFieldHeader(num));
        continue;
      }
      case 6: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val6 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val6, reader);
          obj = val6;
        }
        num = reader.ReadInt32();
        obj.check_num = num;
        continue;
      }
      case 7: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val7 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val7, reader);
          obj = val7;
        }
        global::proto.p_attr_check attr_check = obj.attr_check;
        SubItemToken token1 = ProtoReader.StartSubItem(reader);
        global::proto.p_attr_check value = Read(attr_check, reader);
        ProtoReader.EndSubItem(token1, reader);
        global::proto.p_attr_check check = value;
        if((check != null)) {
          obj.attr_check = check;
        }
        continue;
      }
      default: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_tos val8 = new global::proto.m_guild_war_round2_challenge_result_tos();
          ProtoReader.NoteObject(val8, reader);
          obj = val8;
        }
        reader.AppendExtensionData(obj);
        break;
      }
    }
    if((obj == null)) {
      global::proto.m_guild_war_round2_challenge_result_tos val9 = new global::proto.m_guild_war_round2_challenge_result_tos();
      ProtoReader.NoteObject(val9, reader);
      obj = val9;
    }
    return obj;
  }
  private static void Write(global::proto.m_guild_war_round2_challenge_result_toc obj, ProtoWriter writer) {
    if((obj.GetType() != typeof(global::proto.m_guild_war_round2_challenge_result_toc))) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_round2_challenge_result_toc), obj.GetType());
    int num = default(int);
    num = obj.result;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.defend_id;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.pos;
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    num = obj.battle_result;
    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  private static global::proto.m_guild_war_round2_challenge_result_toc Read(global::proto.m_guild_war_round2_challenge_result_toc obj, ProtoReader reader) {
    int num;
    while((num = reader.ReadFieldHeader()) > 0) switch(num) {
      case 1: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_toc val = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(val, reader);
          obj = val;
        }
        num = reader.ReadInt32();
        obj.result = num;
        continue;
      }
      case 2: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_toc val0 = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(val0, reader);
          obj = val0;
        }
        num = reader.ReadInt32();
        obj.defend_id = num;
        continue;
      }
      case 3: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_toc val1 = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(val1, reader);
          obj = val1;
        }
        num = reader.ReadInt32();
        obj.pos = num;
        continue;
      }
      case 4: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_toc val2 = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(val2, reader);
          obj = val2;
        }
        num = reader.ReadInt32();
        obj.battle_result = num;
        continue;
      }
      default: {
        if((obj == null)) {
          global::proto.m_guild_war_round2_challenge_result_toc val3 = new global::proto.m_guild_war_round2_challenge_result_toc();
          ProtoReader.NoteObject(val3, reader);
          obj = val3;
        }
        reader.AppendExtensionData(obj);
        break;
      }
    }
    if((obj == null)) {
      global::proto.m_guild_war_round2_challenge_result_toc val4 = new global::proto.m_guild_war_round2_challenge_result_toc();
      ProtoReader.NoteObject(val4, reader);
      obj = val4;
    }
    return obj;
  }
  private static void Write(global::proto.m_guild_war_rank_tos obj, ProtoWriter writer) {
    if((obj.GetType() != typeof(global::proto.m_guild_war_rank_tos))) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_rank_tos), obj.GetType());
    ProtoWriter.AppendExtensionData(obj, writer);
  }
  private static global::proto.m_guild_war_rank_tos Read(global::proto.m_guild_war_rank_tos obj, ProtoReader reader) {
    int num;
    while((num = reader.ReadFieldHeader()) > 0) {
      if((obj == null)) {
        global::proto.m_guild_war_rank_tos val = new global::proto.m_guild_war_rank_tos();
        ProtoReader.NoteObject(val, reader);
        obj = val;
      }
      reader.AppendExtensionData(obj);
    }
    if((obj == null)) {
      global::proto.m_guild_war_rank_tos val0 = new global::proto.m_guild_war_rank_tos();
      ProtoReader.NoteObject(val0, reader);
      obj = val0;
    }
    return obj;
  }
  private static void Write(global::proto.m_guild_war_rank_toc obj, ProtoWriter writer) {
    if((obj.GetType() != typeof(global::proto.m_guild_war_rank_toc))) ThrowUnexpectedSubtype(typeof(global::proto.m_guild_war_rank_toc), obj.GetType());
    int num = default(int);
    List<global::proto.t_guild_war_rank_one> rank_list = default(List<global::proto.t_guild_war_rank_one>);
    num = obj.result;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(num, writer);
    rank_list = obj.rank_list;
    if(rank_list != null) {
      List<global::proto.t_guild_war_rank_one>.Enumerator en = rank_list.GetEnumerator();
      while(en.MoveNext()) {
        global::proto.t_guild_war_rank_one val = en.Current;
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(val, writer);
        Write(val, writer);
        ProtoWriter.EndSubItem(token, writer);
      }
    }
    ProtoWriter.AppendExtensionData(obj, writer);
  }
}
