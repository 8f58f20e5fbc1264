/*
 * Backs a WPF date editor. A view model keeps one DateTime and exposes its year, month, day, time
 * and month name as separately bindable parts. A Control mirrors that date through a nullable
 * Value dependency property. Every part setter rebuilds the whole date through ComposeDate, which
 * keeps the previous date when the parts form no valid date, and then goes through the Date setter
 * so all dependent properties are announced again. The control listens for the view model's Date
 * notifications to copy the date into Value, and detaches that listener while copying Value into
 * the view model. Language or settings changes announce the month list and summary text again.
 */
using App.MathUtilities;
using Telvozo.MyFamilyTreeLocalization;
using DateConversion;
using DateDisplay;
using Genealogy.Shell;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// 完全な日付エディタのビューモデル
    /// </summary>
    public class ExactDateEditorViewModel : PropertyChangedBase
    {
        /// <summary>
        /// 暦
        /// </summary>
        private readonly CalendarDescriptor calendar;


        /// <summary>
        /// 年月日ボックスに結果を書き込み中である
        /// </summary>
        private bool isUpdatingMonths;


        /// <summary>
        /// 日付・時分
        /// </summary>
        private DateTime date;
        /// <summary>
        /// 暦
        /// </summary>
        public CalendarDescriptor Calendar { get { return calendar; } }
        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                // Rebuilding from the parts of an already valid DateTime always succeeds, but it
                // keeps only whole milliseconds and gives an unspecified Kind, so ticks below a
                // millisecond and any UTC or local marking are dropped.
                date = ComposeDate(Date, value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Millisecond);
                // Every part property reads from date, so each is announced here; the Day, Month
                // and Year setters rely on these notifications alone.
                OnPropertyChanged("Time");
                OnPropertyChanged("Day");
                OnPropertyChanged("Month");
                OnPropertyChanged("MonthName");
                OnPropertyChanged("Year");
                OnPropertyChanged("Date");
                OnPropertyChanged("TextSummary");
            }
        }
        /// <summary>
        /// 日付の数値
        /// </summary>
        public int Day
        {
            get
            {
                return Date.Day;
            }
            set
            {
                // An impossible day falls back to the current date: with Date 2020-02-10, setting
                // Day to 31 makes new DateTime(2020, 2, 31) throw, ComposeDate returns the
                // original, and the notifications still fire so a bound box reverts to 10.
                Date = ComposeDate(Date, Date.Year, Date.Month, value, Date.Hour, Date.Minute, Date.Second, Date.Millisecond);
            }
        }
        /// <summary>
        /// 月の数値
        /// </summary>
        public int Month
        {
            get
            {
                return date.Month;
            }
            set
            {
                // While RefreshMonths runs, any write to Month is dropped, so a value a binding
                // pushes back while the month list is being replaced cannot alter the date.
                if (isUpdatingMonths != false)
                {
                    return;
                }
                Date = ComposeDate(Date, Date.Year, value, Date.Day, Date.Hour, Date.Minute, Date.Second, Date.Millisecond);
            }
        }
        /// <summary>
        /// 年の数値
        /// </summary>
        public int Year
        {
            get
            {
                return Date.Year;
            }
            set
            {
                Date = ComposeDate(Date, value, Date.Month, Date.Day, Date.Hour, Date.Minute, Date.Second, Date.Millisecond);
            }
        }
        /// <summary>
        /// 時刻
        /// </summary>
        public DateTime Time
        {
            get
            {
                return date;
            }
            set
            {
                // Only the clock part of value is taken and its date part is ignored, so a time
                // picker bound here cannot move the calendar date.
                Date = ComposeDate(Date, date.Year, date.Month, date.Day, value.Hour, value.Minute, value.Second, value.Millisecond);
                OnPropertyChanged("Date");
            }
        }
        /// <summary>
        /// 月の名称
        /// </summary>
        public string MonthName
        {
            get
            {
                // Element 0 of the calendar parts list is not a month name; the names sit at
                // indices 1 to 12, and clamping keeps the index inside that range.
                return DateFormatting2.GetCalendarParts(calendar)[MathHelpers.Clamp(Date.Month, 1, 12)];
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    Month = 1;
                }
                else
                {
                    // A name that is not found, like a blank entry, selects the first month. A
                    // found index of 0 is passed on as Month = 0, which ComposeDate rejects, so
                    // the date stays as it was.
                    var i = DateHelper.FindMonthNameIndex(value, calendar);
                    if (i >= 0)
                    {
                        Month = i;
                    }
                    else
                    {
                        Month = 1;
                    }
                }
                // These repeat what the Date setter raised, but they also fire when the Month
                // write was ignored during a refresh, so the box still shows the month that was
                // actually kept.
                OnPropertyChanged("Month");
                OnPropertyChanged("MonthName");
                OnPropertyChanged("TextSummary");
            }
        }
        /// <summary>
        /// 年月日
        /// </summary>
        public string TextSummary
        {
            get
            {
                return DateFormatting2.FormatTimeStamp(Date, true);
            }
        }
        /// <summary>
        /// 全ての月
        /// </summary>
        public List<string> Months
        {
            get
            {
                // Dropping element 0 leaves only the month names, so month n sits at position n -
                // 1 here but at index n in the MonthName lookup.
                return DateFormatting2.GetCalendarParts(calendar).Skip(1).ToList();
            }
        }
        /// <summary>
        /// 時分の書式
        /// </summary>
        public string TimeFormat
        {
            get
            {
                return DateFormatting2.GetCurrentTimeFormatString();
            }
        }


        /// <summary>
        /// 既定の暦で初期化する
        /// </summary>
        public ExactDateEditorViewModel()
        {
            // Both handlers announce the month names and summary again, since their text depends
            // on the current language and settings; neither one changes the stored date.
            LocalizationManager.LanguageChanged += (s, e) =>
            {
                RefreshMonths();
                OnPropertyChanged("TextSummary");
            };
            ApplicationHub.Instance.AddProgressed(OnProgressed);
        }
        /// <summary>
        /// 年月日の書式を更新する
        /// </summary>
        private void RefreshMonths()
        {
            // The flag is raised before Months is announced and lowered only afterwards, so it
            // brackets every notification during which a bound list could write back.
            isUpdatingMonths = true;
            var month = Date.Month;
            OnPropertyChanged("Month");
            OnPropertyChanged("Months");
            OnPropertyChanged("MonthName");
            Month = month;
            OnPropertyChanged("Month");
            OnPropertyChanged("MonthName");
            isUpdatingMonths = false;
        }
        /// <summary>
        /// 設定が変更された
        /// </summary>
        private void OnProgressed(object sender, EventArgs e)
        {
            RefreshMonths();
            OnPropertyChanged("TextSummary");
        }
        /// <summary>
        /// 日付を作成する
        /// </summary>
        private static DateTime ComposeDate(DateTime original, int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            DateTime result = default(DateTime);
            try
            {
                // Any exception from the constructor, such as a day past the end of the month or a
                // month of 0 or 13, is caught and the caller's current date is returned instead,
                // so the setters never throw on bad parts.
                result = new DateTime(year, month, day, hour, minute, second, millisecond);
            }
            catch
            {
                result = original;
            }
            return result;
        }
    }
    /// <summary>
    /// 完全な日付エディタ
    /// </summary>
    public class ExactDateEditor : System.Windows.Controls.Control
    {
        /// <summary>
        /// 読み取り専用か
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(ExactDateEditor),
            new PropertyMetadata(false));
        /// <summary>
        /// ビューモデル
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof(ExactDateEditorViewModel), typeof(ExactDateEditor),
            new PropertyMetadata(OnViewModelChanged));
        /// <summary>
        /// 日付
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(ExactDateEditor),
            new PropertyMetadata(OnValuePropertyChanged));
        /// <summary>
        /// 読み取り専用か
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set
            {
                SetValue(IsReadOnlyProperty, value);
            }
        }
        /// <summary>
        /// ビューモデル
        /// </summary>
        public ExactDateEditorViewModel ViewModel
        {
            get
            {
                return (ExactDateEditorViewModel)GetValue(ViewModelProperty);
            }
            set
            {
                SetValue(ViewModelProperty, value);
            }
        }
        /// <summary>
        /// 日付
        /// </summary>
        public DateTime? Value
        {
            get
            {
                return (DateTime?)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        /// <summary>
        /// ビューモデルが変更された: the editor follows the fields of its view model from the start,
        /// not only once a Value has been set.
        /// </summary>
        private static void OnViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler moves from the old view model to the new one, so only the view model
            // that is currently assigned can write into Value.
            var me = d as ExactDateEditor;
            if (me == null)
            {
                return;
            }
            if (e.OldValue is ExactDateEditorViewModel old)
            {
                old.PropertyChanged -= me.OnViewModelPropertyChanged;
            }
            if (e.NewValue is ExactDateEditorViewModel viewModel)
            {
                viewModel.PropertyChanged += me.OnViewModelPropertyChanged;
            }
        }
        /// <summary>
        /// 日付が変更された
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var me = d as ExactDateEditor;
            if (me == null)
            {
                return;
            }
            me.OnValueChanged(e.OldValue, e.NewValue);
        }
        /// <summary>
        /// 日付が変更された
        /// </summary>
        protected virtual void OnValueChanged(object oldValue, object newValue)
        {
            // ViewModel must already be assigned here. The listener is detached while the date is
            // written, so the Date notification does not write Value back from inside its own
            // change callback.
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            if (newValue is DateTime)
            {
                ViewModel.Date = (DateTime)newValue;
            }
            else
            {
                // A null Value shows in the view model as the DateTime default, 0001-01-01 at
                // midnight, while Value itself stays null until the user edits a part.
                ViewModel.Date = default(DateTime);
            }
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }
        /// <summary>
        /// 日付が変更された
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each change of the view-model Date pushes the whole Date back into Value, so Value
            // is never null once an edit has been made.
            if (e.PropertyName != "Date")
            {
                return;
            }
            // Setting Value re-enters OnValueChanged, which writes the same date into the view
            // model with this handler detached, so the round trip stops after one pass.
            Value = ViewModel.Date;
        }
        /// <summary>
        /// The default template (Themes/Generic.xaml) is looked up by this type as its style key.
        /// </summary>
        static ExactDateEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExactDateEditor), new FrameworkPropertyMetadata(typeof(ExactDateEditor)));
        }
        /// <summary>
        /// 自動化ピア
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Gives UI automation clients the localized control name from the resources, through a
            // custom peer.
            return new CustomNameAutomationPeer(this, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Control_DateEditor);
        }
    }
}
