/*
 * Pairs one value of any type T with three separate bool flags: IsReadOnly and IsPrivate as
 * properties, and a third reached through DestroySchema and ViewSchema. Nothing in the class ties
 * the flags to the item or to each other, so setting one never changes another. The constructor
 * calls ContextPublisherStub.VerifyFailureUtils directly.
 */
namespace Telvozo.Maps
{
	internal class FlaggedItem<T>
	{
		/// <summary>
		/// Holds default(T) until Item is set: null for reference types, zero or an all-default
		/// struct for value types.
		/// </summary>
		private T m_InitializerAnnotation;

		public T Item
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return m_InitializerAnnotation;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_InitializerAnnotation = value;
			}
		}

		/// <summary>
		/// IsReadOnly only records a flag; the Item setter does not consult it, so Item stays
		/// writable when this is true.
		/// </summary>
		private bool _PublisherAnnotation;

		public bool IsReadOnly
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _PublisherAnnotation;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_PublisherAnnotation = value;
			}
		}

		/// <summary>
		/// ViewSchema writes it and DestroySchema returns it; it is false on a new instance.
		/// </summary>
		private bool _CodeAnnotation;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public bool DestroySchema()
		{
			return _CodeAnnotation;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void ViewSchema(bool isinit)
		{
			_CodeAnnotation = isinit;
		}

		private bool annotationAnnotation;

		public bool IsPrivate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return annotationAnnotation;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				annotationAnnotation = value;
			}
		}

		/// <summary>
		/// Returns true for every closed FlaggedItem&lt;T&gt;, and FlushSupportedVisitor returns
		/// false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CollectSupportedVisitor()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool FlushSupportedVisitor()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FlaggedItem()
		{
			Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
		}
	}
}
