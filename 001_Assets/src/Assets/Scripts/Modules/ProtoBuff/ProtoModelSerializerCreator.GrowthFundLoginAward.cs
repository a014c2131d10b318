/*
 * Serializes and deserializes the growth-fund and login-award protocol messages with protobuf-net,
 * as hand-written methods on a TypeModel. Each message type has a Write/Read overload pair, and C#
 * picks the overload from the parameter type. Write methods emit each field as a header and a
 * value. Nested messages go inside StartSubItem/EndSubItem brackets, and the Write overload for
 * the nested type is called between them. Read methods loop over field headers and create the
 * target object only when the first field arrives. They keep unknown fields as extension data, and
 * at the end they return an empty instance if nothing was read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

public sealed partial class ProtoModelSerializerCreator : TypeModel {
	/// <summary>
	/// Decodes a t_growth_fund_state with fields 1 (state), 2 (got_list) and 3 (buy_level). A
	/// non-null obj passed in is filled in place, so fields from later occurrences of the same
	/// message merge into it instead of replacing it.
	/// </summary>
	private static proto.t_growth_fund_state Read(proto.t_growth_fund_state obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		// ReadFieldHeader yields 0 at the end of the message or of the enclosing sub-item, which
		// ends the loop; any positive value is a field number to dispatch.
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					// The object is created only when a field is actually present, and NoteObject
					// registers the new instance with the reader before any of its fields are
					// stored.
					if(obj==null){obj=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.state = reader.ReadInt32();
					break;
				}
				case 2:{
					if(obj==null){obj=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					var list =obj.got_list ?? (new System.Collections.Generic.List<int>());
					// Field 2 may arrive unpacked (one varint per field header) or packed (one
					// length-delimited block), and both forms are accepted. For example, three
					// unpacked values mean three separate field-2 headers; TryReadFieldHeader
					// consumes the next header only when it is field 2 again, so the do/while
					// reads all three and leaves any other field for the outer loop.
					if(reader.WireType!=ProtoBuf.WireType.String){
						do{
							list.Add(reader.ReadInt32());
						}while(reader.TryReadFieldHeader(fieldNumber));
					}else{
						// In the packed form the block length bounds the values: HasSubValue
						// reports false once the block is used up, and EndSubItem then restores
						// the outer message's position.
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant,reader))
						{
							list.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token,reader);
					}
					break;
				}
				case 3:{
					if(obj==null){obj=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.buy_level = reader.ReadInt32();
					break;
				}
				// Field numbers not handled above are kept as extension data on the object rather
				// than dropped, so they can be written back out by AppendExtensionData.
				default:{
					if(obj==null){obj=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		// With an empty input the loop never runs, so callers still get a fresh instance with
		// default values rather than null.
		if(obj==null){obj=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	private static void Write(proto.m_growth_fund_state_tos obj,ProtoBuf.ProtoWriter writer){
		// Only the exact message type is accepted; a subclass instance throws through
		// ThrowUnexpectedSubtype instead of being silently written with the base layout.
		if(obj.GetType()!=typeof(proto.m_growth_fund_state_tos)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_state_tos),obj.GetType());}
		// This request message declares no fields, so its encoding consists only of any extension
		// data carried over from an earlier read.
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_growth_fund_state_tos Read(proto.m_growth_fund_state_tos obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				// With no known fields, every incoming field lands in this default branch and is
				// stored as extension data.
				default:{
					if(obj==null){obj=new proto.m_growth_fund_state_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_growth_fund_state_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	private static void Write(proto.m_growth_fund_state_toc obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_growth_fund_state_toc)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_state_toc),obj.GetType());}
		// The nested state is written as length-delimited field 1 and only when it is non-null;
		// StartSubItem and EndSubItem bracket its bytes so the length prefix matches what the
		// nested Write emits.
		var state=obj.state;
		if(state!=null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(state,writer);
			Write(state,writer);
			ProtoBuf.ProtoWriter.EndSubItem(token,writer);
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_growth_fund_state_toc Read(proto.m_growth_fund_state_toc obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.m_growth_fund_state_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
					// The current obj.state is passed in, so a second occurrence of field 1 merges
					// into the same nested instance instead of replacing it.
					var state=Read(obj.state,reader);
					ProtoBuf.ProtoReader.EndSubItem(token,reader);
					// The nested Read returns an instance even for an empty sub-message, so this
					// check leaves an existing state untouched only if null ever comes back.
					if(state!=null){obj.state = state;}
					break;
				}
				default:{
					if(obj==null){obj=new proto.m_growth_fund_state_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_growth_fund_state_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	private static void Write(proto.m_growth_fund_get_award_tos obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_growth_fund_get_award_tos)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_get_award_tos),obj.GetType());}
		// The int field is written every time, including when award_id is 0, so the receiver
		// always sees field 1.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.award_id,writer);
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_growth_fund_get_award_tos Read(proto.m_growth_fund_get_award_tos obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.award_id = reader.ReadInt32();
					break;
				}
				default:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_growth_fund_get_award_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// Fields are emitted in order 1 to 4; result and award_id are always written, while the two
	/// repeated message fields are written only when their lists are non-null.
	/// </summary>
	private static void Write(proto.m_growth_fund_get_award_toc obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_growth_fund_get_award_toc)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_get_award_toc),obj.GetType());}
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.result,writer);
		ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.award_id,writer);
		if(obj.state!=null){
			// Each element gets its own field-3 header and its own length-delimited block; an
			// empty list writes nothing, the same as a null one.
			foreach(var item in obj.state){
				ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.String,writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item,writer);
				Write(item,writer);
				ProtoBuf.ProtoWriter.EndSubItem(token,writer);
			}
		}
		if(obj.player_change!=null){
			foreach(var item in obj.player_change){
				ProtoBuf.ProtoWriter.WriteFieldHeader(4,ProtoBuf.WireType.String,writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item,writer);
				Write(item,writer);
				ProtoBuf.ProtoWriter.EndSubItem(token,writer);
			}
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_growth_fund_get_award_toc Read(proto.m_growth_fund_get_award_toc obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.result = reader.ReadInt32();
					break;
				}
				case 2:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.award_id = reader.ReadInt32();
					break;
				}
				case 3:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					// A run of consecutive field-3 entries is read in one pass of the do/while;
					// the loop stops at the first header with a different field number.
					var list =obj.state ?? (new System.Collections.Generic.List<proto.t_growth_fund_state>());
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// The null is cast so the t_growth_fund_state overload is chosen, and
						// every element is decoded into a new instance instead of being merged
						// into an existing one.
						var item=Read((proto.t_growth_fund_state)null,reader);
						ProtoBuf.ProtoReader.EndSubItem(token,reader);
						list.Add(item);
					}while(reader.TryReadFieldHeader(fieldNumber));
					break;
				}
				case 4:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					var list =obj.player_change ?? (new System.Collections.Generic.List<proto.p_player>());
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// The same pattern decodes each p_player element into its own new
						// instance, bounded by its sub-item token.
						var item=Read((proto.p_player)null,reader);
						ProtoBuf.ProtoReader.EndSubItem(token,reader);
						list.Add(item);
					}while(reader.TryReadFieldHeader(fieldNumber));
					break;
				}
				default:{
					if(obj==null){obj=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	private static void Write(proto.m_growth_fund_buy_tos obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_growth_fund_buy_tos)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_buy_tos),obj.GetType());}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_growth_fund_buy_tos Read(proto.m_growth_fund_buy_tos obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				default:{
					if(obj==null){obj=new proto.m_growth_fund_buy_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_growth_fund_buy_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// The field numbers here differ from m_growth_fund_get_award_toc: player_change is field 2 and
	/// the state list is field 3. The matching Read below has to keep the same numbering.
	/// </summary>
	private static void Write(proto.m_growth_fund_buy_toc obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_growth_fund_buy_toc)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_buy_toc),obj.GetType());}
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.result,writer);
		if(obj.player_change!=null){
			foreach(var item in obj.player_change){
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item,writer);
				Write(item,writer);
				ProtoBuf.ProtoWriter.EndSubItem(token,writer);
			}
		}
		if(obj.state!=null){
			foreach(var item in obj.state){
				ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.String,writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item,writer);
				Write(item,writer);
				ProtoBuf.ProtoWriter.EndSubItem(token,writer);
			}
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	/// <summary>
	/// Mirrors the Write above: result comes from field 1, p_player entries from field 2 and
	/// t_growth_fund_state entries from field 3, each repeated run read as consecutive headers.
	/// </summary>
	private static proto.m_growth_fund_buy_toc Read(proto.m_growth_fund_buy_toc obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.result = reader.ReadInt32();
					break;
				}
				case 2:{
					if(obj==null){obj=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					var list =obj.player_change ?? (new System.Collections.Generic.List<proto.p_player>());
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						var item=Read((proto.p_player)null,reader);
						ProtoBuf.ProtoReader.EndSubItem(token,reader);
						list.Add(item);
					}while(reader.TryReadFieldHeader(fieldNumber));
					break;
				}
				case 3:{
					if(obj==null){obj=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					var list =obj.state ?? (new System.Collections.Generic.List<proto.t_growth_fund_state>());
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						var item=Read((proto.t_growth_fund_state)null,reader);
						ProtoBuf.ProtoReader.EndSubItem(token,reader);
						list.Add(item);
					}while(reader.TryReadFieldHeader(fieldNumber));
					break;
				}
				default:{
					if(obj==null){obj=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// login_days is always written as field 1. The got_list values are written unpacked, with one
	/// field-2 header per int, which the matching Read accepts along with the packed form.
	/// </summary>
	private static void Write(proto.t_login_award_state obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.t_login_award_state)){ThrowUnexpectedSubtype(typeof(proto.t_login_award_state),obj.GetType());}
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.login_days,writer);
		if(obj.got_list!=null){
			foreach(var item in obj.got_list){
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.Variant,writer);
				ProtoBuf.ProtoWriter.WriteInt32(item,writer);
			}
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	/// <summary>
	/// Decodes a t_login_award_state with the same merge-in-place behaviour as the growth-fund
	/// state. Field 2 accepts both packed and unpacked integer lists.
	/// </summary>
	private static proto.t_login_award_state Read(proto.t_login_award_state obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					obj.login_days = reader.ReadInt32();
					break;
				}
				case 2:{
					if(obj==null){obj=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					var list =obj.got_list ?? (new System.Collections.Generic.List<int>());
					if(reader.WireType!=ProtoBuf.WireType.String){
						do{
							list.Add(reader.ReadInt32());
						}while(reader.TryReadFieldHeader(fieldNumber));
					}else{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						// Each iteration reads one varint until the packed block's declared length
						// is used up; a zero-length block adds nothing.
						while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant,reader))
						{
							list.Add(reader.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token,reader);
					}
					break;
				}
				default:{
					if(obj==null){obj=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// Like the other request messages without fields, only extension data is written.
	/// </summary>
	private static void Write(proto.m_login_award_state_tos obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_login_award_state_tos)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_state_tos),obj.GetType());}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_login_award_state_tos Read(proto.m_login_award_state_tos obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				default:{
					if(obj==null){obj=new proto.m_login_award_state_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_login_award_state_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// The nested login_award_state is written as field 1 only when it is non-null; when it is null
	/// the message carries no field 1, and Read then leaves the property as it was.
	/// </summary>
	private static void Write(proto.m_login_award_state_toc obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_login_award_state_toc)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_state_toc),obj.GetType());}
		var login_award_state=obj.login_award_state;
		if(login_award_state!=null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,writer);
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(login_award_state,writer);
			Write(login_award_state,writer);
			ProtoBuf.ProtoWriter.EndSubItem(token,writer);
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_login_award_state_toc Read(proto.m_login_award_state_toc obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.m_login_award_state_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
					// The existing login_award_state is passed in, so repeated occurrences of
					// field 1 merge into one instance.
					var login_award_state=Read(obj.login_award_state,reader);
					ProtoBuf.ProtoReader.EndSubItem(token,reader);
					if(login_award_state!=null){obj.login_award_state = login_award_state;}
					break;
				}
				default:{
					if(obj==null){obj=new proto.m_login_award_state_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_login_award_state_toc();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// The day value is written as field 1 without a default-value check, so a day of 0 is still
	/// encoded.
	/// </summary>
	private static void Write(proto.m_login_award_get_tos obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_login_award_get_tos)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_get_tos),obj.GetType());}
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.day,writer);
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
	private static proto.m_login_award_get_tos Read(proto.m_login_award_get_tos obj,ProtoBuf.ProtoReader reader){
		int fieldNumber;
		while((fieldNumber=reader.ReadFieldHeader())>0){
			switch(fieldNumber){
				case 1:{
					if(obj==null){obj=new proto.m_login_award_get_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					// A later occurrence of field 1 overwrites the earlier value, because ints are
					// assigned rather than merged.
					obj.day = reader.ReadInt32();
					break;
				}
				default:{
					if(obj==null){obj=new proto.m_login_award_get_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
					reader.AppendExtensionData(obj);
					break;
				}
			}
		}
		if(obj==null){obj=new proto.m_login_award_get_tos();ProtoBuf.ProtoReader.NoteObject(obj,reader);}
		return obj;
	}
	/// <summary>
	/// Fields are written as result (1), player_change entries (2), login_award_state_change
	/// entries (3) and finally day (4). day is written last but carries the highest field number,
	/// so readers that dispatch by number are unaffected.
	/// </summary>
	private static void Write(proto.m_login_award_get_toc obj,ProtoBuf.ProtoWriter writer){
		if(obj.GetType()!=typeof(proto.m_login_award_get_toc)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_get_toc),obj.GetType());}
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.result,writer);
		if(obj.player_change!=null){
			foreach(var item in obj.player_change){
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item,writer);
				Write(item,writer);
				ProtoBuf.ProtoWriter.EndSubItem(token,writer);
			}
		}
		if(obj.login_award_state_change!=null){
			foreach(var item in obj.login_award_state_change){
				ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.String,writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item,writer);
				Write(item,writer);
				ProtoBuf.ProtoWriter.EndSubItem(token,writer);
			}
		}
		// day is written unconditionally after the repeated fields, so it is present even when
		// both lists are null.
		ProtoBuf.ProtoWriter.WriteFieldHeader(4,ProtoBuf.WireType.Variant,writer);
		ProtoBuf.ProtoWriter.WriteInt32(obj.day,writer);
		ProtoBuf.ProtoWriter.AppendExtensionData(obj,writer);
	}
}
