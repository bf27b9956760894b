// Stand-in for the company's Gt2 network library: a message with its type and one little-endian content buffer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Gt2.Serialization;

namespace Gt2.Common
{
	public class Command
	{
		public uint type;

		// Writes append at the end; reads go on from m_iReadPos.
		MemoryStream	m_content	= new MemoryStream();
		BinaryWriter	m_writer;
		BinaryReader	m_reader;
		long			m_iReadPos;

		public Command(uint type)
		{
			this.type	= type;
			m_writer	= new BinaryWriter(m_content);
			m_reader	= new BinaryReader(m_content);
		}

		public void ResetContentPosition() { m_iReadPos = 0; }

		BinaryWriter Writer { get { m_content.Position = m_content.Length; return m_writer; } }

		T Read<T>(Func<BinaryReader, T> read)
		{
			m_content.Position	= m_iReadPos;
			T value				= read(m_reader);
			m_iReadPos			= m_content.Position;
			return value;
		}

		public void WriteInt8(sbyte v)		{ Writer.Write(v); }
		public void WriteUint8(byte v)		{ Writer.Write(v); }
		public void WriteInt16(short v)		{ Writer.Write(v); }
		public void WriteUint16(ushort v)	{ Writer.Write(v); }
		public void WriteInt32(int v)		{ Writer.Write(v); }
		public void WriteUint32(uint v)		{ Writer.Write(v); }
		public void WriteFloat(float v)		{ Writer.Write(v); }
		public void WriteDouble(double v)	{ Writer.Write(v); }
		public void WriteBoolean(bool v)	{ Writer.Write(v); }

		public sbyte ReadInt8()			{ return Read(r => r.ReadSByte()); }
		public byte ReadUint8()			{ return Read(r => r.ReadByte()); }
		public short ReadInt16()		{ return Read(r => r.ReadInt16()); }
		public ushort ReadUint16()		{ return Read(r => r.ReadUInt16()); }
		public int ReadInt32()			{ return Read(r => r.ReadInt32()); }
		public uint ReadUint32()		{ return Read(r => r.ReadUInt32()); }
		public float ReadFloat()		{ return Read(r => r.ReadSingle()); }
		public double ReadDouble()		{ return Read(r => r.ReadDouble()); }
		public bool ReadBoolean()		{ return Read(r => r.ReadBoolean()); }

		// A string is its byte count (uint16) and then its bytes in the given encoding.
		static Encoding EncodingOf(StringType type) { return type == StringType.WIDE ? Encoding.Unicode : Encoding.UTF8; }

		public void WriteString(string s, StringType type)
		{
			byte[] bytes = EncodingOf(type).GetBytes(s);
			WriteUint16((ushort) bytes.Length);
			Writer.Write(bytes);
		}

		public string ReadString(StringType type)
		{
			int count = ReadUint16();
			return EncodingOf(type).GetString(Read(r => r.ReadBytes(count)));
		}

		public void WriteObject<T>(T obj) where T : Serializable, new() { WriteValue(obj); }
		public T ReadObject<T>() where T : Serializable, new() { return (T) ReadValue(typeof(T)); }

		// A vector is its count (uint16) and then its items.
		public void WriteVector<T>(List<T> vec) { WriteValue(vec); }
		public List<T> ReadVector<T>() { return (List<T>) ReadValue(typeof(List<T>)); }

		// One value of any type the records hold: a primitive, a string (WIDE), a List or a nested record.
		internal void WriteValue(object v)
		{
			switch (v)
			{
				case Serializable obj:	obj.GetObjectData(new SerializationInfo(this, false)); break;
				case IList list:
					WriteUint16((ushort) list.Count);
					foreach (object item in list)
						WriteValue(item);
					break;
				case string s:	WriteString(s, StringType.WIDE); break;
				case sbyte x:	WriteInt8(x); break;
				case byte x:	WriteUint8(x); break;
				case short x:	WriteInt16(x); break;
				case ushort x:	WriteUint16(x); break;
				case int x:		WriteInt32(x); break;
				case uint x:	WriteUint32(x); break;
				case float x:	WriteFloat(x); break;
				case double x:	WriteDouble(x); break;
				case bool x:	WriteBoolean(x); break;
			}
		}

		internal object ReadValue(Type t)
		{
			if (typeof(Serializable).IsAssignableFrom(t))
			{
				Serializable obj = (Serializable) Activator.CreateInstance(t);
				obj.GetObjectData(new SerializationInfo(this, true));
				return obj;
			}
			if (typeof(IList).IsAssignableFrom(t))
			{
				IList list	= (IList) Activator.CreateInstance(t);
				Type item	= t.GetGenericArguments()[0];
				for (int n = ReadUint16(); n > 0; n--)
					list.Add(ReadValue(item));
				return list;
			}
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.String:	return ReadString(StringType.WIDE);
				case TypeCode.SByte:	return ReadInt8();
				case TypeCode.Byte:		return ReadUint8();
				case TypeCode.Int16:	return ReadInt16();
				case TypeCode.UInt16:	return ReadUint16();
				case TypeCode.Int32:	return ReadInt32();
				case TypeCode.UInt32:	return ReadUint32();
				case TypeCode.Single:	return ReadFloat();
				case TypeCode.Double:	return ReadDouble();
				default:				return ReadBoolean();
			}
		}
	}
}
