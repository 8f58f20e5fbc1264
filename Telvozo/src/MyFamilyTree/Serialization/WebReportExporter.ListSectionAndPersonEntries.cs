/*
 * Builds list sections of a web report from the People of the family tree data, and renders each
 * person as an XML element. ReadHelper, InstantiateHelper and InterruptHelper each choose a subset
 * of People and pass it to CheckHelper with a flag and a title. CheckHelper removes duplicates and
 * appends to the given parent a heading, then either a list of IncludeHelper entries or a
 * no-results element. IncludeHelper can add a details string built from two CustomDate values and
 * the person's age, and can add an image that depends on gender. UpdateHelper returns one picture
 * element for a person, preferring a matching multimedia file and otherwise a default picture
 * chosen by gender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvozo.Listeners;
using Telvozo.MyFamilyTree;
using System.Xml.Linq;
using Telvozo.MyFamilyTreeLocalization.Properties;
using MyFamilyTree.Licensing;
using MyFamilyTree.Workers;
using MyFamilyTree.Factories;
using MyFamilyTree.Messages;

namespace MyFamilyTree.Serialization
{
  internal partial class WebReportExporter
  {
    /// <summary>
    /// Sets the filter's m_ContainerPool before the query is built, because Where runs VisitTask
    /// lazily and only reads that state when CheckHelper enumerates the sequence.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ReadHelper(XElement key)
    {
      ComposerServiceFactory filter;
      IEnumerable<Person> people;

      filter = new ComposerServiceFactory();
      filter.m_ContainerPool = PopDistributedCandidate(SelectDistributedWatcher());
      // Where is deferred, so VisitTask is first called when CheckHelper materializes the sequence
      // with ToList.
      people = ((FamilyTreeData)CloneDistributedCreator()).People.Where(filter.VisitTask);
      CheckHelper(ExcludeDistributedCandidate(SelectDistributedWatcher()), key, people, (string)CustomizeDistributedCandidate(), true);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InstantiateHelper(XElement key)
    {
      BroadcasterPredicateProperty filter;
      IEnumerable<Person> people;

      filter = new BroadcasterPredicateProperty();
      // All seven constructor arguments are read from the same SelectDistributedWatcher() source,
      // and the calculator is stored on the filter before ValidateTask is used as the predicate.
      filter.exporterPool = new DeceasedStatusCalculator(PopDistributedCandidate(SelectDistributedWatcher()), ViewDistributedCandidate(SelectDistributedWatcher()), InitDistributedCandidate(SelectDistributedWatcher()), FindDistributedCandidate(SelectDistributedWatcher()), UpdateDistributedCandidate(SelectDistributedWatcher()), ValidateDistributedCandidate(SelectDistributedWatcher()), ReflectDistributedCandidate(SelectDistributedWatcher()));
      people = ((FamilyTreeData)CloneDistributedCreator()).People.Where(filter.ValidateTask);
      CheckHelper(ResetDistributedCandidate(SelectDistributedWatcher()), key, people, (string)IncludeDistributedCandidate(), true);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InterruptHelper(XElement last)
    {
      // The chain keeps people that pass FlushTask and pairs each with a nullable double through
      // FillTask. It wraps each pair with RemoveTask, keeps those CancelTask accepts, and maps
      // back to Person with CalculateTask. Each delegate is cached in a static field of PageEvent
      // on first use, so later calls reuse the same instances.
      IEnumerable<Person> people = ((FamilyTreeData)CloneDistributedCreator()).People.Where(WebReportExporter.PageEvent.m_ImporterPool ?? (WebReportExporter.PageEvent.m_ImporterPool = new Func<Person, bool>(WebReportExporter.PageEvent.m_AttrEvent.FlushTask))).Select(WebReportExporter.PageEvent._AuthenticationPool ?? (WebReportExporter.PageEvent._AuthenticationPool = new Func<Person, VisitorSystem<Person, Nullable<double>>>(WebReportExporter.PageEvent.m_AttrEvent.FillTask))).Select(WebReportExporter.PageEvent.issuerPool ?? (WebReportExporter.PageEvent.issuerPool = new Func<VisitorSystem<Person, Nullable<double>>, ProductPredicateLicense<VisitorSystem<Person, Nullable<double>>, Nullable<double>>>(WebReportExporter.PageEvent.m_AttrEvent.RemoveTask))).Where(WebReportExporter.PageEvent.m_GetterPool ?? (WebReportExporter.PageEvent.m_GetterPool = new Func<ProductPredicateLicense<VisitorSystem<Person, Nullable<double>>, Nullable<double>>, bool>(WebReportExporter.PageEvent.m_AttrEvent.CancelTask))).Select(WebReportExporter.PageEvent.m_FactoryPool ?? (WebReportExporter.PageEvent.m_FactoryPool = new Func<ProductPredicateLicense<VisitorSystem<Person, Nullable<double>>, Nullable<double>>, Person>(WebReportExporter.PageEvent.m_AttrEvent.CalculateTask)));

      // Here the section goes under last, where the two helpers above use key as the parent.
      CheckHelper(QueryDistributedCandidate(SelectDistributedWatcher()), last, people, (string)ConnectDistributedCandidate(), true);
    }
    /// <summary>
    /// Appends one titled section to counter. When loadreference is false, the method returns after
    /// deduplication and leaves counter untouched.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void CheckHelper(bool loadreference, XElement counter, IEnumerable<Person> tag, string title, bool includeDetails = false)
    {
      XElement list;
      XElement heading;
      // remove duplicates

      tag = tag.Distinct().ToList();

      if (!loadreference) return;

      list = PushHelper(CustomerCustomer.DeleteGenericInitializer(169178), "", false, new ListenerPrototypeFilter[0]);
      heading = PushHelper(CustomerCustomer.DeleteGenericInitializer(169214), title, false, new ListenerPrototypeFilter[0]);
      // The heading is added before the result count is known, so an empty section still shows its
      // title, followed by the no-results element.
      counter.Add(heading);

      if (tag.Any())
      {
        foreach (var person in tag)
        {
          list.Add(IncludeHelper(person, false, includeDetails));
          // A FindHelper element follows every entry, so three people give the list six children.
          list.Add(FindHelper());
        }
        // The list element is attached only when there are people. Otherwise it is dropped and
        // replaced below.
        counter.Add(list);
      }
      else
      {
        // The no-results element is built with the same first argument as the list element, but
        // its text is the localized no-results string.
        counter.Add(PushHelper(CustomerCustomer.DeleteGenericInitializer(169178), Resources.Reports_NoResultsFound, false, new ListenerPrototypeFilter[0]));
      }
    }
    /// <summary>
    /// The element's text is the name from GetName, and it gets an attribute from
    /// PatchDistributedConnection(person). ispred and includepool are passed through to GetName,
    /// and includepool also turns on the details block.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private XElement IncludeHelper(Person person, bool ispred = false, bool includepool = false)
    {
      string name;
      XElement element;
      string folder, subfolder, image, details;
      int? age;
      object birthDate, birthLabel, birth, deathDate, deathLabel, death, ageLabel;
      Gender gender;
      name = GetName(person, false, ispred, includepool);

      element = new XElement((XName)RestartDistributedIdentifier(RunDistributedWatcher(169314)), name);
      TestDistributedCandidate(element, RestartDistributedIdentifier(RunDistributedWatcher(167382)), PatchDistributedConnection(person));

      if (includepool)
      {
        details = string.Empty;

        birthDate = InitDistributedCreator(person);
        // A part is added only when StartDistributedCreator returns false for its text. A null
        // date yields null text here.
        if (!StartDistributedCreator(birthDate != null ? ((CustomDate)birthDate).TextSummary : null))
        {
          birthLabel = ChangeDistributedCreator();
          birth = InitDistributedCreator(person);
          details = (string)GetDistributedReader(details, RegisterDistributedCreator(RunDistributedWatcher(29816), birthLabel != null ? DisableDistributedCandidate(birthLabel) : null, birth != null ? ((CustomDate)birth).TextSummary : null));
        }

        deathDate = FindDistributedCreator(person);
        if (!StartDistributedCreator(deathDate != null ? ((CustomDate)deathDate).TextSummary : null))
        {
          deathLabel = DefineDistributedCreator();
          death = FindDistributedCreator(person);
          // The second argument is string.Empty when StartDistributedCreator(details) is true, and
          // RunDistributedWatcher(38380) otherwise, so the joining text depends on what details
          // already holds.
          details = (string)GetDistributedReader(details, VisitDistributedReader(RunDistributedWatcher(169972), StartDistributedCreator(details) ? string.Empty : RunDistributedWatcher(38380), deathLabel != null ? DisableDistributedCandidate(deathLabel) : null, death != null ? ((CustomDate)death).TextSummary : null));
        }

        age = person.Age;
        // The age is tested through its string form, and a null Age gives null. The formatted
        // value then receives person.Age itself.
        if (!StartDistributedCreator(age.HasValue ? age.GetValueOrDefault().ToString() : null))
        {
          ageLabel = PrepareDistributedCreator();
          details = (string)GetDistributedReader(details, VisitDistributedReader(RunDistributedWatcher(169972), StartDistributedCreator(details) ? string.Empty : RunDistributedWatcher(38380), ageLabel != null ? DisableDistributedCandidate(ageLabel) : null, person.Age));
        }

        // The details value is attached to the element only when the same emptiness test fails for
        // the whole string.
        if (!StartDistributedCreator(details))
        {
          InitDistributedVal(element, CalcDistributedIdentifier(RunDistributedWatcher(169996), details));
        }
      }

      folder = (string)AwakeDistributedIdentifier(ManageDistributedWatcher(exporterConnection));
      subfolder = (string)MoveDistributedIdentifier(ManageDistributedWatcher(exporterConnection));
      // If either folder test holds, the element is returned without an image.
      if (ReadDistributedCreator(folder) || StartDistributedCreator(subfolder))
      {
        return element;
      }

      image = string.Empty;
      gender = CalcDistributedConnection(InsertDistributedConnection(person));
      // For each gender, EnableDistributedVal(person) picks between two image names. Unknown and
      // NotYetKnown share one pair, and any other value leaves image empty.
      switch (gender)
      {
        case Gender.Male:
          if (EnableDistributedVal(person))
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137574));
          }
          else
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137666));
          }
          break;
        case Gender.Female:
          if (EnableDistributedVal(person))
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137620));
          }
          else
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137748));
          }
          break;
        case Gender.Other:
          if (EnableDistributedVal(person))
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137644));
          }
          else
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137790));
          }
          break;
        case Gender.Unknown:
        case Gender.NotYetKnown:
          if (EnableDistributedVal(person))
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137594));
          }
          else
          {
            image = (string)CloneDistributedIdentifier(RunDistributedWatcher(137704));
          }
          break;
      }

      // The image name is joined to folder and subfolder through two nested
      // RemoveDistributedWatcher calls, folder first.
      image = (string)RemoveDistributedWatcher(RemoveDistributedWatcher(folder, subfolder), image);
      // The image element's last argument is the same PatchDistributedConnection(person) value
      // used for the entry's attribute.
      ListDistributedIdentifier(element, CallHelper(image, (string)RunDistributedWatcher(169626), string.Empty, (string)PatchDistributedConnection(person)));
      return element;
    }
    /// <summary>
    /// Returns an element built by CallHelper with ivk as its second argument, "avatar" by default.
    /// It returns null for a null person, and also when no default picture can be located.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private XElement UpdateHelper(Person person, string ivk = "avatar")
    {
      ParserPublisherStub filter;
      string folder, subfolder, image;
      PackagedFile file;
      Gender gender;

      filter = new ParserPublisherStub();
      // The person is stored on the filter so that its ChangeTask predicate can be passed to
      // Multimedia.FirstOrDefault.
      filter.person = person;

      if (filter.person == null)
      {
        return null;
      }

      // The multimedia lookup is tried only when both checks on the person pass. Otherwise control
      // goes straight to the default picture.
      if (CollectDistributedCandidate(filter.person) && CalcDistributedVal(filter.person))
      {
        file = ((FamilyTreeData)CloneDistributedCreator()).Multimedia.FirstOrDefault(filter.ChangeTask);

        // The file must be found, must pass IsFileVisible and must pass the check on its path;
        // if any test fails, the code falls through to the default picture.
        if (file != null && PrivacyVisibility.IsFileVisible(file, false) && FlushDistributedCandidate(CreateDistributedIdentifier(file)))
        {
          return CallHelper((string)CreateDistributedIdentifier(file), ivk, "", "");
        }
      }

      // The default picture needs the same folder and subfolder values as IncludeHelper, and
      // returns null where IncludeHelper would return the element without an image.
      folder = (string)AwakeDistributedIdentifier(ManageDistributedWatcher(exporterConnection));
      subfolder = (string)MoveDistributedIdentifier(ManageDistributedWatcher(exporterConnection));
      if (ReadDistributedCreator(folder) || StartDistributedCreator(subfolder))
      {
        return null;
      }

      image = string.Empty;
      gender = CalcDistributedConnection(InsertDistributedConnection(filter.person));

      // Unlike IncludeHelper, there is no EnableDistributedVal branch, and Other shares one
      // picture with Unknown and NotYetKnown.
      switch (gender)
      {
        case Gender.Male:
          image = (string)RemoveDistributedWatcher(RemoveDistributedWatcher(folder, subfolder), CloneDistributedIdentifier(RunDistributedWatcher(137466)));
          break;
        case Gender.Female:
          image = (string)RemoveDistributedWatcher(RemoveDistributedWatcher(folder, subfolder), CloneDistributedIdentifier(RunDistributedWatcher(137500)));
          break;
        case Gender.Other:
        case Gender.Unknown:
        case Gender.NotYetKnown:
          image = (string)RemoveDistributedWatcher(RemoveDistributedWatcher(folder, subfolder), CloneDistributedIdentifier(RunDistributedWatcher(137538)));
          break;
      }

      // For a gender not listed above, image stays empty and CallHelper still receives it.
      return CallHelper(image, ivk, "", "");
    }
  }
}
