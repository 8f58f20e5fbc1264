/*
 * Builds two XML report sections from the loaded family data: a task list and a summary of trees.
 * BuildTaskListReport filters the context's tasks through three predicates and sorts them by a key
 * chosen from the to-do list sort setting. It then emits one block per task: a header row, a value
 * row and a run of name/value detail elements. BuildTreeReport groups all people into tree view
 * models, orders them by count, and emits a single table with one row per tree. Both methods
 * return null instead of an empty element when there is nothing to show, so callers must handle
 * null.
 */
namespace Reports {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Xml.Linq;
    
    
    internal partial class ReportBuilder {
        
        /// <summary>
        /// Returns null when no task passes the filters. Otherwise returns a root element holding
        /// one block per task, each followed by a GetDefaultValue element. The header texts are
        /// read once here and reused for every task block.
        /// </summary>
        internal System.Xml.Linq.XElement BuildTaskListReport() {
            // The four headers line up in order with the four cells of each task's value row:
            // date, title, category, status.
            string[] headers = new string[4];
            headers[0] = ((string)(GetDateResource()));
            headers[1] = ((string)(GetTitleResource()));
            headers[2] = ((string)(GetCategoryResource()));
            headers[3] = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Status;
            
            System.Func<Telvozo.MyFamilyTree.Task, object> key;
            // Any sort column not listed falls to the task id. Each selector returns its key boxed
            // as object, so OrderBy compares keys with the default object comparer, which relies
            // on IComparable. A new selector should therefore return one comparable type for every
            // task.
            switch (GetToDoListColumnSort(GetSettings())) {
                case Telvozo.MyFamilyTree.ToDoListColumnSort.Status:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskStatus);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.Priority:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskPriority);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.Category:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskSortKey);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.OpenedDate:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskStartDate);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.ClosedDate:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskDueDate);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.ReviewDate:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskCompletedDate);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.Source:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskGroupKey);
                    break;
                case Telvozo.MyFamilyTree.ToDoListColumnSort.Repository:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskRepositoryId);
                    break;
                default:
                    key = new System.Func<Telvozo.MyFamilyTree.Task, object>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTaskId);
                    break;
            }
            
            // The Where calls are lazy and chained, so a task is kept only if it passes the
            // source, displayable and shown tests in turn.
            System.Collections.Generic.IEnumerable<Telvozo.MyFamilyTree.Task> toDoList = System.Linq.Enumerable.Where<Telvozo.MyFamilyTree.Task>(
                System.Linq.Enumerable.Where<Telvozo.MyFamilyTree.Task>(
                    System.Linq.Enumerable.Where<Telvozo.MyFamilyTree.Task>(((FamilyTree.Persistence.FamilyTreeContext)(GetDataInstance())).Tasks, new System.Func<Telvozo.MyFamilyTree.Task, bool>(IsTaskFromSource)),
                    new System.Func<Telvozo.MyFamilyTree.Task, bool>(IsTaskDisplayable)),
                new System.Func<Telvozo.MyFamilyTree.Task, bool>(ReportBuilder.DelegateCache.SortKeySelectors.IsTaskShown));
            
            // The sort direction comes from IsPlacesSortDescending on the settings, not from the
            // to-do column sort. ToList materialises the result, so the Any test and the loop
            // below do not run the filters and the sort a second time.
            if (IsPlacesSortDescending(Telvozo.MyFamilyTree.Properties.Settings.Default)) {
                toDoList = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderByDescending(toDoList, key));
            }
            else {
                toDoList = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(toDoList, key));
            }
            
            // An empty list yields null rather than an empty section.
            if ((System.Linq.Enumerable.Any(toDoList) == false)) {
                return null;
            }
            
            System.Xml.Linq.XElement report = CreateElement(GetReportText(18218), "", false, new ReportAttribute[0]);
            // The enumerator is driven by hand inside try/finally, so it is disposed even if
            // building a task block throws.
            System.Collections.Generic.IEnumerator<Telvozo.MyFamilyTree.Task> taskCounter = toDoList.GetEnumerator();
            try {
                while (MoveEnumerator(taskCounter)) {
                    Telvozo.MyFamilyTree.Task task = taskCounter.Current;
                    // Each task gets its own container carrying DefaultAttribute, and the headers
                    // are repeated inside it, so every block stands alone.
                    System.Xml.Linq.XElement taskElement = CreateElement(GetReportText(9844), "", false, new ReportAttribute[] {
                            ((ReportAttribute)(DefaultAttribute))});
                    taskElement.Add(BuildStringListElement(headers, null));
                    
                    string[] values = new string[4];
                    // OpenDate is dereferenced directly, so it must be non-null. Only its text
                    // summary is allowed to be null, and a null summary becomes an empty cell.
                    string openDate = task.OpenDate.TextSummary;
                    if ((openDate == null)) {
                        openDate = string.Empty;
                    }
                    values[0] = openDate;
                    object title = GetTaskTitle(task);
                    if ((title == null)) {
                        title = string.Empty;
                    }
                    values[1] = ((string)(title));
                    string category = task.Category;
                    if ((category == null)) {
                        category = string.Empty;
                    }
                    values[2] = category;
                    // The same status label is built again below as the status detail pair, so the
                    // row and the details show it twice.
                    values[3] = GetEnumLabel(((System.Enum)(GetTaskStatus(task))), ((string)(GetTaskCustomStatus(task))), Telvozo.MyFamilyTree.TaskStatus.Custom, null);
                    AddChildElement(taskElement, BuildListElement(values, null, null, false));
                    
                    object repositoryTitle;
                    // Find is called once to test for a match and again to fetch it. A task whose
                    // repository id matches nothing gets an empty repository title.
                    if ((((Telvozo.MyFamilyTree.DataCollection)(GetContextFamily(GetDataInstance()))).RepositoryCollection.Find(((string)(GetTaskRepositoryId(task))), null) == null)) {
                        repositoryTitle = string.Empty;
                    }
                    else {
                        repositoryTitle = GetRepositoryTitle(((Telvozo.MyFamilyTree.DataCollection)(GetContextFamily(GetDataInstance()))).RepositoryCollection.Find(((string)(GetTaskRepositoryId(task))), null));
                    }
                    // GetRepositoryTitle's result is cast to string, so it must be a string or
                    // null, or the cast throws.
                    string repository = ((string)(repositoryTitle));
                    
                    object sourceTitle;
                    // Existence is tested against the context's family sources, but the title is
                    // read from the collection reached through GetContextFamily.
                    if ((FamilyTree.Persistence.FamilyTreeContext.Instance.Family.SourceCollection.Find(((string)(GetTaskSourceId(task))), null) == null)) {
                        sourceTitle = string.Empty;
                    }
                    else {
                        sourceTitle = GetSourceTitle(((Telvozo.MyFamilyTree.DataCollection)(GetContextFamily(GetDataInstance()))).SourceCollection.Find(((string)(GetTaskSourceId(task))), null));
                    }
                    string source = ((string)(sourceTitle));
                    
                    // The order in which pairs are added here is the order of detail elements in
                    // the output: source, repository, location, priority, status, type, results,
                    // date, comments.
                    System.Collections.Generic.List<ReportAttribute> details = new System.Collections.Generic.List<ReportAttribute>();
                    
                    ReportAttribute sourceDetail = new ReportAttribute();
                    sourceDetail.Name = Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Source;
                    string sourceValue = source;
                    // GetSourceTitle may still yield null for a found source. That case is turned
                    // into an empty value here.
                    if ((source == null)) {
                        sourceValue = string.Empty;
                    }
                    SetNameValueValue(sourceDetail, sourceValue);
                    details.Add(sourceDetail);
                    
                    ReportAttribute repositoryDetail = new ReportAttribute();
                    SetNameValueName(repositoryDetail, Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Repository);
                    // Same normalisation as the source value: a null repository title is stored as
                    // an empty value.
                    string repositoryValue = repository;
                    if ((repository == null)) {
                        repositoryValue = string.Empty;
                    }
                    SetNameValueValue(repositoryDetail, repositoryValue);
                    details.Add(repositoryDetail);
                    
                    ReportAttribute locationDetail = new ReportAttribute();
                    locationDetail.Name = ((string)(GetLocationResource()));
                    object location = GetTaskLocation(task);
                    if ((location == null)) {
                        location = string.Empty;
                    }
                    locationDetail.Value = ((string)(location));
                    details.Add(locationDetail);
                    
                    ReportAttribute priorityDetail = new ReportAttribute();
                    SetNameValueName(priorityDetail, GetPriorityResource());
                    // Priority is labelled the same way as status, from the enum value, the custom
                    // text and the Custom member.
                    SetNameValueValue(priorityDetail, GetEnumLabel(((System.Enum)(GetTaskPriority(task))), ((string)(GetTaskCustomPriority(task))), Telvozo.MyFamilyTree.TaskPriority.Custom, null));
                    details.Add(priorityDetail);
                    
                    ReportAttribute statusDetail = new ReportAttribute();
                    SetNameValueName(statusDetail, GetStatusResource());
                    SetNameValueValue(statusDetail, GetEnumLabel(((System.Enum)(GetTaskStatus(task))), task.CustomStatus, Telvozo.MyFamilyTree.TaskStatus.Custom, null));
                    details.Add(statusDetail);
                    
                    ReportAttribute typeDetail = new ReportAttribute();
                    SetNameValueName(typeDetail, GetTypeResource());
                    object type = GetTaskType(task);
                    if ((type == null)) {
                        type = string.Empty;
                    }
                    SetNameValueValue(typeDetail, type);
                    details.Add(typeDetail);
                    
                    ReportAttribute resultsDetail = new ReportAttribute();
                    SetNameValueName(resultsDetail, GetResultsResource());
                    object results;
                    // Results that are null, empty or whitespace only print as an empty value. For
                    // example, "   " becomes "".
                    if ((string.IsNullOrWhiteSpace(((string)(GetTaskResults(task)))) == false)) {
                        results = GetTaskResults(task);
                    }
                    else {
                        results = string.Empty;
                    }
                    resultsDetail.Value = ((string)(results));
                    details.Add(resultsDetail);
                    
                    // The date pair depends on status. A Completed task shows the closed-date
                    // label with its closed date summary; any other status shows the review-date
                    // label with the review date summary. The label test uses GetTaskStatus and
                    // the value test uses task.Status, so both must report the same status.
                    ReportAttribute dateDetail = new ReportAttribute();
                    object dateName;
                    if ((GetTaskStatus(task) != Telvozo.MyFamilyTree.TaskStatus.Completed)) {
                        dateName = GetReviewDateResource();
                    }
                    else {
                        dateName = GetClosedDateResource();
                    }
                    dateDetail.Name = ((string)(dateName));
                    object dateValue;
                    if ((task.Status != Telvozo.MyFamilyTree.TaskStatus.Completed)) {
                        // A null review date summary is stored as empty.
                        dateValue = GetCustomDateSummary(task.ReviewDate);
                        if ((dateValue == null)) {
                            dateValue = string.Empty;
                        }
                    }
                    else {
                        // For completed tasks the closed date is cast to CustomDate and its
                        // TextSummary is read, so a completed task must have a non-null closed
                        // date.
                        dateValue = ((Telvozo.MyFamilyTree.CustomDate)(GetTaskClosedDate(task))).TextSummary;
                        if ((dateValue == null)) {
                            dateValue = string.Empty;
                        }
                    }
                    SetNameValueValue(dateDetail, dateValue);
                    details.Add(dateDetail);
                    
                    ReportAttribute commentsDetail = new ReportAttribute();
                    SetNameValueName(commentsDetail, GetCommentsResource());
                    string comments;
                    // Blankness is tested on GetTaskComments, but the text shown is task.Comments.
                    // Blank comments print as empty.
                    if ((IsBlank(GetTaskComments(task)) == false)) {
                        comments = task.Comments;
                    }
                    else {
                        comments = string.Empty;
                    }
                    commentsDetail.Value = comments;
                    details.Add(commentsDetail);
                    
                    // Each pair becomes a detail element with the name child first, carrying
                    // DetailAttribute, and the value child second, carrying its own fixed
                    // attribute. Readers of the XML rely on that child order.
                    foreach (ReportAttribute detail in details) {
                        System.Xml.Linq.XElement detailElement = CreateElement(GetReportText(19916), "", false, new ReportAttribute[0]);
                        System.Xml.Linq.XElement nameElement = CreateElement(GetReportText(19924), ((string)(GetPairName(detail))), false, new ReportAttribute[] {
                                ((ReportAttribute)(DetailAttribute))});
                        detailElement.Add(nameElement);
                        System.Xml.Linq.XElement valueElement = CreateElement(Localization3.StringTable.cwao(19924), ((string)(GetNameValueValue(detail))), false, new ReportAttribute[] {
                                new ReportAttribute(((string)(GetReportText(19566))), Localization3.StringTable.cwao(44232))});
                        detailElement.Add(valueElement);
                        AddChildElement(taskElement, detailElement);
                    }
                    
                    // After each task block, the GetDefaultValue element is appended to the root,
                    // so the root alternates between task blocks and that element.
                    AddChildElement(report, taskElement);
                    AddChildElement(report, GetDefaultValue());
                }
            }
            finally {
                // The null check guards disposal in the finally block, and DisposeEnumerator
                // releases the enumerator taken from the list.
                if ((taskCounter != null)) {
                    DisposeEnumerator(taskCounter);
                }
            }
            // Reached only when at least one task exists, so the returned root always holds at
            // least one task block.
            return report;
        }
        
        /// <summary>
        /// Groups every person in the context by an integer key, turns each group into a tree view
        /// model, and sorts the trees by count, largest first. Returns null when there are no
        /// people; otherwise one table inside a wrapper element, followed by an empty element.
        /// </summary>
        private System.Xml.Linq.XElement BuildTreeReport() {
            string[] headers = new string[] {
                    ((string)(GetTreeResource())),
                    ((string)(GetPrimaryPersonResource())),
                    Telvozo.MyFamilyTreeLocalization.Properties.Resources.Reports_Count};
            // GroupBy yields groups in the order their keys first appear. OrderByDescending is a
            // stable sort, so trees with equal counts keep that order. For example, groups met
            // with counts 3, 5, 3 come out as the second group, then the first, then the third.
            System.Collections.Generic.IEnumerable<System.Linq.IGrouping<int, Telvozo.MyFamilyTree.Person>> groups = System.Linq.Enumerable.GroupBy<Telvozo.MyFamilyTree.Person, int>(FamilyTree.Persistence.FamilyTreeContext.Instance.People, new System.Func<Telvozo.MyFamilyTree.Person, int>(ReportBuilder.DelegateCache.SortKeySelectors.SelectPersonGroupKey));
            System.Collections.Generic.List<Telvozo.MyFamilyTree.TreeViewModel> viewModelTrees = System.Linq.Enumerable.ToList(
                System.Linq.Enumerable.OrderByDescending(
                    System.Linq.Enumerable.Select(groups, new System.Func<System.Linq.IGrouping<int, Telvozo.MyFamilyTree.Person>, Telvozo.MyFamilyTree.TreeViewModel>(ReportBuilder.DelegateCache.SortKeySelectors.CreateTreeViewModel)),
                    new System.Func<Telvozo.MyFamilyTree.TreeViewModel, int>(ReportBuilder.DelegateCache.SortKeySelectors.SelectTreeCount)));
            // No groups means no people, and the method returns null instead of an empty table.
            if ((System.Linq.Enumerable.Any(viewModelTrees) == false)) {
                return null;
            }
            
            System.Xml.Linq.XElement modelTreesTab = CreateElement(GetReportText(18218), "", false, new ReportAttribute[0]);
            // A single container holds the header row and all tree rows. This differs from the
            // task list, which builds one container per task.
            System.Xml.Linq.XElement container = CreateElement(GetReportText(9844), "", false, new ReportAttribute[] {
                    ((ReportAttribute)(DefaultAttribute))});
            AddChildElement(container, BuildStringListElement(headers, null));
            foreach (Telvozo.MyFamilyTree.TreeViewModel tree in viewModelTrees) {
                // The three cells match the three headers: tree number, primary person, count. The
                // array is object-typed because the person cell comes from BuildPersonDetails
                // rather than a plain string.
                object[] values = new object[3];
                // The tree number is formatted with the culture from GetCurrentCulture, while the
                // count below uses CultureInfo.CurrentCulture.
                values[0] = tree.Tree.ToString(((System.IFormatProvider)(GetCurrentCulture())));
                values[1] = BuildPersonDetails(((Telvozo.MyFamilyTree.Person)(GetTreeViewPerson(tree))), false, false);
                values[2] = GetTreeViewCount(tree).ToString(System.Globalization.CultureInfo.CurrentCulture);
                container.Add(BuildListElement(values, null, null, false));
            }
            // The container is attached only after all rows are added, and an empty element is
            // appended after it as the section's last child.
            AddChildElement(modelTreesTab, container);
            modelTreesTab.Add(BuildEmptyElement());
            return modelTreesTab;
        }
    }
}
