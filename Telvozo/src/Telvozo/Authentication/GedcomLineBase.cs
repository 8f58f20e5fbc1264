/*
 * Holds the parts of one parsed line in thirteen private fields: a nullable Level, the Tag and
 * Data strings, eight more strings and two flags, the last ten behind get and set method pairs.
 * Derived classes supply Parse, which takes the raw text and returns a bool. Every getter is
 * public and every setter internal, so values can be written only from inside this assembly.
 * SetSchema puts every field back to null or false in one step.
 */
namespace Telvozo.Authentication
{
	internal abstract partial class GedcomLineBase
	{
		/// <summary>
		/// Each subclass decides which text it accepts; the bool result is the only success signal
		/// this base defines, since the fields themselves carry no valid-or-not marker.
		/// </summary>
		public abstract bool Parse(string text);

		/// <summary>
		/// Being nullable, it tells "no level stored" (null) apart from level 0; SetSchema puts it
		/// back to null.
		/// </summary>
		private int? _ComposerCode;

		public int? Level
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _ComposerCode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal set
			{
				_ComposerCode = value;
			}
		}

		/// <summary>
		/// Read by RunSchema and written by ReflectSchema; like the other string fields it is null
		/// until set.
		/// </summary>
		private string _WrapperCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string RunSchema()
		{
			return _WrapperCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void ReflectSchema(string param)
		{
			_WrapperCode = param;
		}

		/// <summary>
		/// Backs Tag; the internal setter stores the value exactly as given, with no trimming or
		/// case change.
		/// </summary>
		private string _RequestCode;

		public string Tag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _RequestCode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal set
			{
				_RequestCode = value;
			}
		}

		/// <summary>
		/// ConnectSchema writes it and ResolveSchema reads it; the two method names in each pair
		/// differ, so match a pair by the field it touches, not by its names.
		/// </summary>
		private string candidateCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string ResolveSchema()
		{
			return candidateCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void ConnectSchema(string reference)
		{
			candidateCode = reference;
		}

		/// <summary>
		/// Backs Data; the setter stores its argument unchanged, so an empty string and null stay
		/// distinct values.
		/// </summary>
		private string m_MethodCode;

		public string Data
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_MethodCode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal set
			{
				m_MethodCode = value;
			}
		}

		/// <summary>
		/// MoveSchema writes it and NewSchema reads it.
		/// </summary>
		private string utilsCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string NewSchema()
		{
			return utilsCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void MoveSchema(string reference)
		{
			utilsCode = reference;
		}

		/// <summary>
		/// RegisterSchema writes it and DefineSchema reads it.
		/// </summary>
		private string _QueueCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string DefineSchema()
		{
			return _QueueCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void RegisterSchema(string value)
		{
			_QueueCode = value;
		}

		/// <summary>
		/// SearchSchema writes it and ExcludeSchema reads it.
		/// </summary>
		private string m_StateCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string ExcludeSchema()
		{
			return m_StateCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void SearchSchema(string key)
		{
			m_StateCode = key;
		}

		/// <summary>
		/// CustomizeSchema writes it and ManageSchema reads it.
		/// </summary>
		private string paramsCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string ManageSchema()
		{
			return paramsCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void CustomizeSchema(string value)
		{
			paramsCode = value;
		}

		/// <summary>
		/// FillSchema writes it and FlushSchema reads it.
		/// </summary>
		private string configurationCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string FlushSchema()
		{
			return configurationCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void FillSchema(string last)
		{
			configurationCode = last;
		}

		/// <summary>
		/// CalculateSchema writes it and CancelSchema reads it.
		/// </summary>
		private string _VisitorCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public string CancelSchema()
		{
			return _VisitorCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void CalculateSchema(string def)
		{
			_VisitorCode = def;
		}

		/// <summary>
		/// InstantiateSchema sets this flag and ReadSchema returns it; it is false on a new object
		/// and after SetSchema.
		/// </summary>
		private bool _PropertyCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public bool ReadSchema()
		{
			return _PropertyCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void InstantiateSchema(bool isi)
		{
			_PropertyCode = isi;
		}

		/// <summary>
		/// IncludeSchema sets this flag and CheckSchema returns it; it is false on a new object and
		/// after SetSchema.
		/// </summary>
		private bool messageCode;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public bool CheckSchema()
		{
			return messageCode;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal void IncludeSchema(bool removeasset)
		{
			messageCode = removeasset;
		}

		/// <summary>
		/// Static constants, true here and false from ConcatSupportedVisitor, unrelated to any
		/// parsed line.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool StopSupportedVisitor()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ConcatSupportedVisitor()
		{
			return false;
		}

		/// <summary>
		/// Clears every field, as before a line is read or after a line turns out bad, so a failed
		/// parse leaves no part of an earlier line behind.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void SetSchema()
		{
			// All thirteen fields are listed here; a field added to the class must also be added
			// here, or its value survives a reset.
			_ComposerCode = null;
			_WrapperCode = null;
			_RequestCode = null;
			candidateCode = null;
			m_MethodCode = null;
			utilsCode = null;
			_QueueCode = null;
			m_StateCode = null;
			paramsCode = null;
			configurationCode = null;
			_VisitorCode = null;
			_PropertyCode = false;
			messageCode = false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected GedcomLineBase()
		{
			// Because this is the base constructor, a derived parser's own constructor body starts
			// only after this call, which reaches ContextPublisherStub.VerifyFailureUtils, has
			// returned.
			PostSupportedVisitor();
			CompareSupportedVisitor(this);
		}

		internal static void CompareSupportedVisitor(object instance)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PostSupportedVisitor()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
