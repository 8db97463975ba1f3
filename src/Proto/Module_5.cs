/*
 * Serializes the fields of numbered messages into a caller-supplied MemoryStream, with one static
 * method per message. Each method appends its arguments through proto_util, or through a custom
 * type's writeLoop, in exactly the order of its parameters. The methods keep no state and do not
 * reset, frame or flush the stream, so the caller decides where the payload starts and what
 * surrounds it. Several methods share one field layout yet remain separate entry points, and the
 * methods that take only a stream append nothing.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_5{
	/// <summary>
	/// The constructor does nothing; every member of the class is static, so an instance carries no
	/// data.
	/// </summary>
	public Module_5() {
	}
	public static void write_5_1(   MemoryStream msdata,   byte    repos) {
		proto_util.writeUByte(msdata, repos);
	}

	/// <summary>
	/// The uint id is written before the string name, and a reader must consume them in that order;
	/// swapping the two calls changes the wire layout even though the argument types differ.
	/// </summary>
	public static void write_5_3(   MemoryStream msdata,   uint    id,   string    name) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeString(msdata, name);
	}

	/// <summary>
	/// write_5_4, write_5_5 and write_5_31 all produce a uint followed by a ushort, so a payload
	/// from one cannot be told apart from the others by its bytes alone.
	/// </summary>
	public static void write_5_4(   MemoryStream msdata,   uint    id,   ushort    count) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUShort(msdata, count);
	}

	public static void write_5_5(   MemoryStream msdata,   uint    id,   ushort    num) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUShort(msdata, num);
	}

	/// <summary>
	/// The three fields go out as id, then repos, then set; this is not write_5_7 plus an extra
	/// byte, because repos sits between id and set here.
	/// </summary>
	public  static void write_5_6(   MemoryStream msdata,   uint    id,   byte    repos,   byte    set) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, repos);
		proto_util.writeUByte(msdata, set);
	}

	public static void write_5_7(   MemoryStream msdata,   uint    id,   byte    set) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, set);
	}

	public static void write_5_8(   MemoryStream msdata,   uint    goodsId,   uint    num) {
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUInt(msdata, num);
	}

	public static void write_5_9(   MemoryStream msdata,   byte    type) {
		proto_util.writeUByte(msdata, type);
	}

	/// <summary>
	/// The two byte fields come first and the uint goodsId last, unlike write_5_14, which puts its
	/// single byte before a uint.
	/// </summary>
	public static void write_5_10(   MemoryStream msdata,   byte    type,   byte    pos,   uint    goodsId) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUInt(msdata, goodsId);
	}

	public static void write_5_11(   MemoryStream msdata,   byte    type) {
		proto_util.writeUByte(msdata, type);
	}

	public static void write_5_12(   MemoryStream msdata,   uint    goodsId,   ushort    num) {
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUShort(msdata, num);
	}

	/// <summary>
	/// Takes the stream but appends nothing, so the message has an empty body; write_5_15,
	/// write_5_27, write_5_33 and write_5_35 behave the same way.
	/// </summary>
	public  static void write_5_13(   MemoryStream msdata) {
	}

	public  static void write_5_14(   MemoryStream msdata,   byte    pos,   uint    chipId) {
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUInt(msdata, chipId);
	}

	public  static void write_5_15(   MemoryStream msdata) {
	}

	public static void write_5_16(   MemoryStream msdata,   byte    repos,   byte    num) {
		proto_util.writeUByte(msdata, repos);
		proto_util.writeUByte(msdata, num);
	}

	public static void write_5_17(   MemoryStream msdata,   byte    repos) {
		proto_util.writeUByte(msdata, repos);
	}

	public static void write_5_18(   MemoryStream msdata,   byte    type) {
		proto_util.writeUByte(msdata, type);
	}

	/// <summary>
	/// Here id is a ushort rather than the uint used for id elsewhere in this class, so this id
	/// field is narrower than the others; the ushort num follows goodsId.
	/// </summary>
	public static void write_5_19(   MemoryStream msdata,   ushort    id,   uint    goodsId,   ushort    num) {
		proto_util.writeUShort(msdata, id);
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUShort(msdata, num);
	}

	public  static void write_5_20(   MemoryStream msdata,   byte    actionType,   uint    id,   byte    pos) {
		proto_util.writeUByte(msdata, actionType);
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, pos);
	}

	public static void write_5_22(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}

	public static void write_5_23(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}

	/// <summary>
	/// Writes three uints in the order id, goodsId, num; the layout equals write_5_26 with an extra
	/// leading id.
	/// </summary>
	public  static void write_5_25(   MemoryStream msdata,   uint    id,   uint    goodsId,   uint    num) {
        proto_util.writeUInt(msdata, id);
        proto_util.writeUInt(msdata, goodsId);
        proto_util.writeUInt(msdata, num);
	}

	public static void write_5_26(   MemoryStream msdata,   uint    goodsId,   uint    num) {
        proto_util.writeUInt(msdata, goodsId);
        proto_util.writeUInt(msdata, num);
    }

	public  static void write_5_27(   MemoryStream msdata) {
	}

	/// <summary>
	/// The whole body is the uint list written by proto_util.writeLoopUInt; how the list length is
	/// encoded, and what a null list does, is left to that helper.
	/// </summary>
	public static void write_5_29(   MemoryStream msdata,   List<uint>    list) {
		proto_util.writeLoopUInt(msdata, list);
	}

	/// <summary>
	/// Delegates the entire body to PCustomDataType.PKeyValue.writeLoop, so the layout of each
	/// entry is defined by that type and not here.
	/// </summary>
	public static void write_5_30(   MemoryStream msdata,   List<PCustomDataType.PKeyValue>    goodsList) {
		PCustomDataType.PKeyValue.writeLoop(msdata,goodsList);
	}

	public static void write_5_31(   MemoryStream msdata,   uint    id,   ushort    num) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUShort(msdata, num);
	}

	public static void write_5_32(   MemoryStream msdata,   byte    set) {
		proto_util.writeUByte(msdata, set);
	}

	public  static void write_5_33(   MemoryStream msdata) {
	}

	public  static void write_5_35(   MemoryStream msdata) {
	}

	/// <summary>
	/// Has the same field sequence as write_5_20: a byte, a uint, then a byte.
	/// </summary>
	public static void write_5_36(   MemoryStream msdata,   byte    actionType,   uint    id,   byte    pos) {
		proto_util.writeUByte(msdata, actionType);
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, pos);
	}
}
}
