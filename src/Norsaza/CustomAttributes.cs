/*
 * Attribute classes whose constructors only copy their arguments into public fields; each
 * subclasses PropertyAttribute so it can be placed on serialized fields.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace Norsaza
{
	/// <summary>
	/// Data-only inspector attributes; no drawer here reads them.
	/// </summary>
	public class BMessageAttribute : PropertyAttribute
	{
		public string Type;
		public string Message;
		public float Top;
		public float Down;

		public BMessageAttribute(string t, string m, float top, float down)
		{
			Type = t;
			Message = m;
			Top = top;
			Down = down;
		}
	}

	public class BRangeSimpleAttribute : PropertyAttribute
	{
		public float min;
		public float max;

		public BRangeSimpleAttribute(float m_min, float m_max)
		{
			min = m_min;
			max = m_max;
		}
	}

	public class BRangeOptionsAttribute : PropertyAttribute
	{
		public float min;
		public float max;
		/// <summary>
		/// The array is stored by reference, so later changes made by the caller to that array show
		/// up here.
		/// </summary>
		public string[] options;

		public BRangeOptionsAttribute(float m_min, float m_max, string[] m_options)
		{
			options = m_options;
			min = m_min;
			max = m_max;
		}
	}

	public class BCategoryAttribute : PropertyAttribute
	{
		public string Category;

		public BCategoryAttribute(string c)
		{
			Category = c;
		}

	}

	/// <summary>
	/// Type records which constructor was used: 0 for an int value and 1 for a keyword. The field
	/// that was not set keeps its default, 0 or null.
	/// </summary>
	public class BInteractiveAttribute : PropertyAttribute
	{
		public int Value;
		public string Keyword;
		public int Type;

		public BInteractiveAttribute(int v)
		{
			Type = 0;
			Value = v;
		}

		public BInteractiveAttribute(string k)
		{
			Type = 1;
			Keyword = k;
		}
	}
	
}
