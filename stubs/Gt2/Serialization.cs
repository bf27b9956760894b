// Stand-in for the company's Gt2 network library: records that write and read their fields on a Command.
using System;
using System.Linq.Expressions;
using System.Reflection;
using Gt2.Common;

namespace Gt2.Serialization
{
	public enum StringType
	{
		WIDE,		// UTF-16
		WIDE_UTF8,	// UTF-8
	}

	public interface Serializable
	{
		void GetObjectData(SerializationInfo info);
	}

	// Handed to GetObjectData: each AddValue writes the field to the Command, or reads it back into the field.
	public class SerializationInfo
	{
		Command	m_cmd;
		bool	m_bReading;

		public SerializationInfo(Command cmd, bool reading)
		{
			m_cmd		= cmd;
			m_bReading	= reading;
		}

		// field is `() => this.m_xxx`.
		public void AddValue<T>(Expression<Func<T>> field)
		{
			MemberExpression member	= (MemberExpression) field.Body;
			object owner			= ((ConstantExpression) member.Expression).Value;
			FieldInfo info			= (FieldInfo) member.Member;
			if (m_bReading)
				info.SetValue(owner, m_cmd.ReadValue(typeof(T)));
			else
				m_cmd.WriteValue(info.GetValue(owner));
		}
	}
}
