/*
 * Picks one of three Styles for each item of an ItemsControl. String items that match the value
 * from CheckSupportedRequest(29352) in FileExtensionChecks.MatchesExtension get
 * RecentFamilyxsFileItem, other strings get RecentFamilyxFileItem, and all other items get
 * NormalItemStyle. The three style properties are plain settable slots and stay null until
 * assigned.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MyFamilyTree.Classes;

namespace MyFamilyTree.Workers
{
  internal sealed partial class RecentFamilyFileStyleSelector : StyleSelector
  {
    #region :: Style RecentFamilyxsFileItem
    private Style _ValueAnnotation;
    public Style RecentFamilyxsFileItem
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _ValueAnnotation; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { _ValueAnnotation = value; }
    }

    #endregion // Style RecentFamilyxsFileItem

    #region :: Style RecentFamilyxFileItem
    private Style m_DicAnnotation;
    public Style RecentFamilyxFileItem
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_DicAnnotation; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_DicAnnotation = value; }
    }

    #endregion // Style RecentFamilyxFileItem

    #region :: Style NormalItemStyle
    private Style _ListenerAnnotation;
    public Style NormalItemStyle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _ListenerAnnotation; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { _ListenerAnnotation = value; }
    }

    #endregion // Style NormalItemStyle

    #region :: SelectStyle
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Style SelectStyle(System.Object key, DependencyObject cfg)
    {
      string sKey = key as string;
      if (sKey != null)
      {
        // The comparison value is fetched again on each call and not cached, and only the result
        // of MatchesExtension chooses between the two string styles.
        if (RateSupportedRequest(sKey, CheckSupportedRequest(29352)))
        {
          return RecentFamilyxsFileItem; //Anwenden des RecentFamilyxsItemStyle-Style.
        }
        return RecentFamilyxFileItem;  //Anwenden des RecentFamilyxItemStyle-Style.;
      }
      // Null items and anything that is not a string fall through to here.
      return NormalItemStyle; //Anwenden des NormalItemStyle-Style.;
    }

    #endregion // SelectStyle

    #region :: ctor
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RecentFamilyFileStyleSelector()
    {
      // InstantiateSupportedRequest runs once for each new instance, before
      // ForgotSupportedRequest.
      InstantiateSupportedRequest();
      ForgotSupportedRequest(this);
    }

    /// <summary>
    /// The body is empty, so handing over the new instance has no effect.
    /// </summary>
    internal static void ForgotSupportedRequest(object instance)
    {
    }

    #endregion // ctor

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool LoginSupportedRequest()
    {
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool WriteSupportedRequest()
    {
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CheckSupportedRequest(int info_Y)
    {
      return CustomerCustomer.DeleteGenericInitializer(info_Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RateSupportedRequest(object a, object b)
    {
      return FileExtensionChecks.MatchesExtension(a, b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InstantiateSupportedRequest()
    {
      Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
    }
  }
}
