using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

public sealed partial class ProtoModelSerializerCreator : TypeModel {
	private static proto.t_growth_fund_state Read(proto.t_growth_fund_state a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.state = b.ReadInt32();
					break;
				}
				case 2:{
					if(a==null){a=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj =a.got_list ?? (new System.Collections.Generic.List<int>());
					if(b.WireType!=ProtoBuf.WireType.String){
						int fieldNum = b.FieldNumber;
						do{
							obj.Add(b.ReadInt32());
						}while(b.TryReadFieldHeader(fieldNum));
					}else{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant,b))
						{
							obj.Add(b.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token,b);
					}
					break;
				}
				case 3:{
					if(a==null){a=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.buy_level = b.ReadInt32();
					break;
				}
				default:{
					if(a==null){a=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.t_growth_fund_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_growth_fund_state_tos a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_growth_fund_state_tos)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_state_tos),a.GetType());}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_growth_fund_state_tos Read(proto.m_growth_fund_state_tos a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				default:{
					if(a==null){a=new proto.m_growth_fund_state_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_growth_fund_state_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_growth_fund_state_toc a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_growth_fund_state_toc)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_state_toc),a.GetType());}
		var obj=a.state;
		if(obj!=null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,b);
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj,b);
			Write(obj,b);
			ProtoBuf.ProtoWriter.EndSubItem(token,b);
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_growth_fund_state_toc Read(proto.m_growth_fund_state_toc a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.m_growth_fund_state_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj = a.state;
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
					var tmp=Read(obj,b);
					ProtoBuf.ProtoReader.EndSubItem(token,b);
					obj=tmp;
					if(obj!=null){a.state = obj;}
					break;
				}
				default:{
					if(a==null){a=new proto.m_growth_fund_state_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_growth_fund_state_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_growth_fund_get_award_tos a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_growth_fund_get_award_tos)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_get_award_tos),a.GetType());}
		var obj=a.award_id;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_growth_fund_get_award_tos Read(proto.m_growth_fund_get_award_tos a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.m_growth_fund_get_award_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.award_id = b.ReadInt32();
					break;
				}
				default:{
					if(a==null){a=new proto.m_growth_fund_get_award_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_growth_fund_get_award_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_growth_fund_get_award_toc a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_growth_fund_get_award_toc)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_get_award_toc),a.GetType());}
		var obj=a.result;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		obj=a.award_id;
		ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		var obj2 =a.state;
		if(obj2!=null){
			foreach(var val in obj2){
				ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.String,b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val,b);
				Write(val,b);
				ProtoBuf.ProtoWriter.EndSubItem(token,b);
			}
		}
		var obj3 =a.player_change;
		if(obj3!=null){
			foreach(var val in obj3){
				ProtoBuf.ProtoWriter.WriteFieldHeader(4,ProtoBuf.WireType.String,b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val,b);
				Write(val,b);
				ProtoBuf.ProtoWriter.EndSubItem(token,b);
			}
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_growth_fund_get_award_toc Read(proto.m_growth_fund_get_award_toc a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.result = b.ReadInt32();
					break;
				}
				case 2:{
					if(a==null){a=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.award_id = b.ReadInt32();
					break;
				}
				case 3:{
					if(a==null){a=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj =a.state ?? (new System.Collections.Generic.List<proto.t_growth_fund_state>());
					int fieldNum = b.FieldNumber;
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						var obj2=Read((proto.t_growth_fund_state)null,b);
						ProtoBuf.ProtoReader.EndSubItem(token,b);
						obj.Add(obj2);
					}while(b.TryReadFieldHeader(fieldNum));
					break;
				}
				case 4:{
					if(a==null){a=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj =a.player_change ?? (new System.Collections.Generic.List<proto.p_player>());
					int fieldNum = b.FieldNumber;
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						var obj2=Read((proto.p_player)null,b);
						ProtoBuf.ProtoReader.EndSubItem(token,b);
						obj.Add(obj2);
					}while(b.TryReadFieldHeader(fieldNum));
					break;
				}
				default:{
					if(a==null){a=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_growth_fund_get_award_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_growth_fund_buy_tos a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_growth_fund_buy_tos)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_buy_tos),a.GetType());}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_growth_fund_buy_tos Read(proto.m_growth_fund_buy_tos a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				default:{
					if(a==null){a=new proto.m_growth_fund_buy_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_growth_fund_buy_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_growth_fund_buy_toc a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_growth_fund_buy_toc)){ThrowUnexpectedSubtype(typeof(proto.m_growth_fund_buy_toc),a.GetType());}
		var obj=a.result;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		var obj2 =a.player_change;
		if(obj2!=null){
			foreach(var val in obj2){
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val,b);
				Write(val,b);
				ProtoBuf.ProtoWriter.EndSubItem(token,b);
			}
		}
		var obj3 =a.state;
		if(obj3!=null){
			foreach(var val in obj3){
				ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.String,b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val,b);
				Write(val,b);
				ProtoBuf.ProtoWriter.EndSubItem(token,b);
			}
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_growth_fund_buy_toc Read(proto.m_growth_fund_buy_toc a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.result = b.ReadInt32();
					break;
				}
				case 2:{
					if(a==null){a=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj =a.player_change ?? (new System.Collections.Generic.List<proto.p_player>());
					int fieldNum = b.FieldNumber;
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						var obj2=Read((proto.p_player)null,b);
						ProtoBuf.ProtoReader.EndSubItem(token,b);
						obj.Add(obj2);
					}while(b.TryReadFieldHeader(fieldNum));
					break;
				}
				case 3:{
					if(a==null){a=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj =a.state ?? (new System.Collections.Generic.List<proto.t_growth_fund_state>());
					int fieldNum = b.FieldNumber;
					do{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						var obj2=Read((proto.t_growth_fund_state)null,b);
						ProtoBuf.ProtoReader.EndSubItem(token,b);
						obj.Add(obj2);
					}while(b.TryReadFieldHeader(fieldNum));
					break;
				}
				default:{
					if(a==null){a=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_growth_fund_buy_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.t_login_award_state a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.t_login_award_state)){ThrowUnexpectedSubtype(typeof(proto.t_login_award_state),a.GetType());}
		var obj=a.login_days;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		var obj2 =a.got_list;
		if(obj2!=null){
			foreach(var val in obj2){
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.Variant,b);
				ProtoBuf.ProtoWriter.WriteInt32(val,b);
			}
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.t_login_award_state Read(proto.t_login_award_state a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.login_days = b.ReadInt32();
					break;
				}
				case 2:{
					if(a==null){a=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj =a.got_list ?? (new System.Collections.Generic.List<int>());
					if(b.WireType!=ProtoBuf.WireType.String){
						int fieldNum = b.FieldNumber;
						do{
							obj.Add(b.ReadInt32());
						}while(b.TryReadFieldHeader(fieldNum));
					}else{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
						while(ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant,b))
						{
							obj.Add(b.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(token,b);
					}
					break;
				}
				default:{
					if(a==null){a=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.t_login_award_state();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_login_award_state_tos a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_login_award_state_tos)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_state_tos),a.GetType());}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_login_award_state_tos Read(proto.m_login_award_state_tos a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				default:{
					if(a==null){a=new proto.m_login_award_state_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_login_award_state_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_login_award_state_toc a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_login_award_state_toc)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_state_toc),a.GetType());}
		var obj=a.login_award_state;
		if(obj!=null){
			ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.String,b);
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj,b);
			Write(obj,b);
			ProtoBuf.ProtoWriter.EndSubItem(token,b);
		}
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_login_award_state_toc Read(proto.m_login_award_state_toc a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.m_login_award_state_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					var obj = a.login_award_state;
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(b);
					var tmp=Read(obj,b);
					ProtoBuf.ProtoReader.EndSubItem(token,b);
					obj=tmp;
					if(obj!=null){a.login_award_state = obj;}
					break;
				}
				default:{
					if(a==null){a=new proto.m_login_award_state_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_login_award_state_toc();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_login_award_get_tos a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_login_award_get_tos)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_get_tos),a.GetType());}
		var obj=a.day;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
	private static proto.m_login_award_get_tos Read(proto.m_login_award_get_tos a,ProtoBuf.ProtoReader b){
		int fNum;
		while((fNum=b.ReadFieldHeader())>0){
			switch(fNum){
				case 1:{
					if(a==null){a=new proto.m_login_award_get_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					a.day = b.ReadInt32();
					break;
				}
				default:{
					if(a==null){a=new proto.m_login_award_get_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
					b.AppendExtensionData(a);
					break;
				}
			}
		}
		if(a==null){a=new proto.m_login_award_get_tos();ProtoBuf.ProtoReader.NoteObject(a,b);}
		return a;
	}
	private static void Write(proto.m_login_award_get_toc a,ProtoBuf.ProtoWriter b){
		if(a.GetType()!=typeof(proto.m_login_award_get_toc)){ThrowUnexpectedSubtype(typeof(proto.m_login_award_get_toc),a.GetType());}
		var obj=a.result;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		var obj2 =a.player_change;
		if(obj2!=null){
			foreach(var val in obj2){
				ProtoBuf.ProtoWriter.WriteFieldHeader(2,ProtoBuf.WireType.String,b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val,b);
				Write(val,b);
				ProtoBuf.ProtoWriter.EndSubItem(token,b);
			}
		}
		var obj3 =a.login_award_state_change;
		if(obj3!=null){
			foreach(var val in obj3){
				ProtoBuf.ProtoWriter.WriteFieldHeader(3,ProtoBuf.WireType.String,b);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val,b);
				Write(val,b);
				ProtoBuf.ProtoWriter.EndSubItem(token,b);
			}
		}
		obj=a.day;
		ProtoBuf.ProtoWriter.WriteFieldHeader(4,ProtoBuf.WireType.Variant,b);
		ProtoBuf.ProtoWriter.WriteInt32(obj,b);
		ProtoBuf.ProtoWriter.AppendExtensionData(a,b);
	}
}
