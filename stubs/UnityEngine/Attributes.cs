// Stand-in for Unity's inspector attributes: markers only, nothing reads them.
using System;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	public class SpaceAttribute : Attribute
	{
		public readonly float height;

		public SpaceAttribute() : this(8f)
		{
		}

		public SpaceAttribute(float height)
		{
			this.height = height;
		}
	}

	public class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// Unity also has two- and three-type constructors (m_Type1, m_Type2); this stub takes only
		/// one type.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
