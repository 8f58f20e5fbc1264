/*
 * Relays change events from a person's biology, names, notes and selected facts as property-change
 * notifications on that person, plus, for fact dates, on related people. The constructor
 * subscribes to the three collections and hooks every current item. Each collection change re-runs
 * the matching Hook methods, so items added later get hooked too. Hooks remove a handler before
 * adding it, so repeated hooking leaves one subscription per handler. Clear undoes all
 * subscriptions once, and the attached flag stops collection events from re-hooking afterwards.
 */
using Telvozo.MyFamilyTree;
using FamilyTree.Charts;
using FamilyTree.Relations;
using Genealogy.Shell;
using Localization3;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace PersonChangeTracking
{
    /// <summary>
    /// Forwards change notifications from a person's biology, names,
    /// facts and notes as property changes on the person itself.
    /// </summary>
    internal class PersonChangeTracker
    {
        /// <summary>
        /// Set by the constructor and nulled by Clear; a null value makes any later Clear return at
        /// once.
        /// </summary>
        private Person Person { get; set; }

        /// <summary>
        /// True from construction until Clear runs. While false, collection-changed events no
        /// longer re-hook items, and Clear will not run a second time.
        /// </summary>
        bool attached;

        /// <summary>
        /// Collection handlers are attached before the Hook calls, so items added after
        /// construction are hooked through the collection events. Items already present are hooked
        /// directly by the five Hook calls.
        /// </summary>
        public PersonChangeTracker(Person p)
        {
            attached = true;
            Person = p;

            Person.Biology.PropertyChanged += Biology_PropertyChanged;
            Person.Facts.CollectionChanged += Facts_CollectionChanged;
            Person.Names.Names.CollectionChanged += Names_CollectionChanged;
            Person.Notes.Notes.CollectionChanged += Notes_CollectionChanged;
            HookFacts();
            HookAddressFacts();
            HookPrimaryFacts();
            HookNames();
            HookNotes();
        }

        private void Address_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            // Maps each of two address property names to its own person property name; any other
            // address property is ignored.
            if (propertyName == StringTable.cwao(49272))
            {
                Person.OnPropertyChanged(StringTable.cwao(49300));
            }
            else if (propertyName == StringTable.cwao(49286))
            {
                Person.OnPropertyChanged(StringTable.cwao(49328));
            }
        }

        private void Biology_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to "IsMale" is relayed. When the chart is set to display sexes,
            // RaiseMerged is also called on the application hub.
            if (e.PropertyName == "IsMale")
            {
                Person.OnPropertyChanged(StringTable.cwao(49366));
                if (ChartViewModel.GetDisplaySexes())
                {
                    ApplicationHub.Instance.RaiseMerged();
                }
            }
        }

        private void Name_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A sender that is not a Name leaves isPrimary false, so only the first branch can
            // still raise anything.
            Name n = sender as Name;
            bool isPrimary = n != null && n.IsPrimary;
            string propertyName = e.PropertyName;
            if (propertyName == StringTable.cwao(49390))
            {
                // Names are refreshed before the notification is raised, so listeners read the
                // updated names.
                Person.RefreshNames();
                Person.OnPropertyChanged(StringTable.cwao(49246));
            }
            else if (propertyName == StringTable.cwao(49412))
            {
                if (isPrimary)
                {
                    Person.OnPropertyChanged(StringTable.cwao(49474));
                }
            }
            else if (propertyName == StringTable.cwao(49430))
            {
                if (isPrimary)
                {
                    Person.OnPropertyChanged(StringTable.cwao(49506));
                }
            }
        }

        private void RaiseFactDatesChanged()
        {
            // ResetState runs before the six notifications, so any listener reacting to them sees
            // the person after the reset. Fact_PropertyChanged, FactDate_PropertyChanged and
            // FactAge_PropertyChanged all share this group.
            Person.ResetState();
            Person.OnPropertyChanged(StringTable.cwao(49120));
            Person.OnPropertyChanged(StringTable.cwao(49142));
            Person.OnPropertyChanged(StringTable.cwao(49168));
            Person.OnPropertyChanged(StringTable.cwao(49190));
            Person.OnPropertyChanged(StringTable.cwao(49216));
            Person.OnPropertyChanged(StringTable.cwao(49226));
        }

        private void Fact_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Fact f = sender as Fact;
            // Only a primary fact tagged "Birth" passes this test; the second branch below depends
            // on it.
            bool isPrimaryBirth = f != null && f.IsPrimary && f.Tag == "Birth";
            string propertyName = e.PropertyName;
            // This name is the same one Name_PropertyChanged checks first. Here it raises the
            // shared date group and then eight more person properties, "LifespanDisplay" among
            // them.
            if (propertyName == StringTable.cwao(49390))
            {
                RaiseFactDatesChanged();
                Person.OnPropertyChanged(StringTable.cwao(49550));
                Person.OnPropertyChanged("LifespanDisplay");
                Person.OnPropertyChanged(StringTable.cwao(49620));
                Person.OnPropertyChanged(StringTable.cwao(49636));
                Person.OnPropertyChanged(StringTable.cwao(13524));
                Person.OnPropertyChanged(StringTable.cwao(13548));
                Person.OnPropertyChanged(StringTable.cwao(49650));
                Person.OnPropertyChanged(StringTable.cwao(49668));
            }
            else if (propertyName == StringTable.cwao(49532))
            {
                if (isPrimaryBirth)
                {
                    Person.OnPropertyChanged(StringTable.cwao(49692));
                }
            }
        }

        private void FactPlace_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A place change affects only "LifespanDisplay", unlike date changes, which raise the
            // full date group.
            if (e.PropertyName == "Place")
            {
                Person.OnPropertyChanged("LifespanDisplay");
            }
        }

        private void FactDate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == StringTable.cwao(13924))
            {
                RaiseFactDatesChanged();
                Person.OnPropertyChanged(StringTable.cwao(49550));
                Person.OnPropertyChanged(StringTable.cwao(49620));
                Person.OnPropertyChanged(StringTable.cwao(49636));
                // Besides this person, every person returned for this relation kind is told that
                // the same property changed.
                foreach (var relative in RelationExtensions.GetPeopleByRelationKind19(Person))
                {
                    relative.OnPropertyChanged(StringTable.cwao(49550));
                }
            }
        }

        private void FactAge_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is not checked, so any change on AgeAtEvent raises the whole date
            // group.
            RaiseFactDatesChanged();
        }

        private void Facts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // All three fact hook passes run again. Because each pass removes before adding, facts
            // that were already hooked keep a single subscription.
            if (attached)
            {
                HookFacts();
                HookAddressFacts();
                HookPrimaryFacts();
            }
        }

        private void Names_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (attached)
            {
                HookNames();
            }
        }

        private void Notes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (attached)
            {
                HookNotes();
            }
        }

        private void HookFacts()
        {
            if (Person.Facts != null)
            {
                // Only facts with these two tags get the age, date and place handlers. ToList
                // takes a snapshot of the query before any subscriptions change.
                var facts = from f in Person.Facts where (f.Tag == StringTable.cwao(37236) || f.Tag == StringTable.cwao(37248)) select f;
                foreach (var f in facts.ToList())
                {
                    f.AgeAtEvent.PropertyChanged -= FactAge_PropertyChanged;
                    f.AgeAtEvent.PropertyChanged += FactAge_PropertyChanged;
                    f.PropertyChanged -= Fact_PropertyChanged;
                    f.PropertyChanged += Fact_PropertyChanged;
                    f.FactDate.PropertyChanged -= FactDate_PropertyChanged;
                    f.FactDate.PropertyChanged += FactDate_PropertyChanged;
                    f.PlaceDetails.PropertyChanged -= FactPlace_PropertyChanged;
                    f.PlaceDetails.PropertyChanged += FactPlace_PropertyChanged;
                }
            }
        }

        private void HookAddressFacts()
        {
            if (Person.Facts != null)
            {
                // Facts with this tag get the fact handler and the address handler. A fact matched
                // by several hook passes still ends up with Fact_PropertyChanged only once,
                // because each pass removes it before adding it.
                var nfacts = from f in Person.Facts where f.Tag == StringTable.cwao(37260) select f;
                foreach (var f in nfacts.ToList())
                {
                    f.PropertyChanged -= Fact_PropertyChanged;
                    f.PropertyChanged += Fact_PropertyChanged;
                    f.Address.PropertyChanged -= Address_PropertyChanged;
                    f.Address.PropertyChanged += Address_PropertyChanged;
                }
            }
        }

        private void HookPrimaryFacts()
        {
            if (Person.Facts != null)
            {
                // Facts tagged "Birth" get only the fact handler. That is enough for the
                // primary-birth branch in Fact_PropertyChanged to fire.
                var pfacts = from f in Person.Facts where f.Tag == "Birth" select f;
                foreach (var f in pfacts.ToList())
                {
                    f.PropertyChanged -= Fact_PropertyChanged;
                    f.PropertyChanged += Fact_PropertyChanged;
                }
            }
        }

        private void HookNames()
        {
            if (Person.Names != null)
            {
                // Every name is hooked, whether primary or not. The primary check happens later,
                // inside Name_PropertyChanged.
                foreach (var name in Person.Names.Names.ToList())
                {
                    name.PropertyChanged -= Name_PropertyChanged;
                    name.PropertyChanged += Name_PropertyChanged;
                }
            }
        }

        void HookNotes()
        {
            if (Person.Notes != null)
            {
                foreach (var note in Person.Notes.Notes.ToList())
                {
                    note.PropertyChanged -= Note_PropertyChanged;
                    note.PropertyChanged += Note_PropertyChanged;
                }
            }
        }

        void Note_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to this first property re-runs HookNotes over all notes. Both it and the
            // second property then raise "NoteText".
            if (e.PropertyName == StringTable.cwao(49756))
            {
                HookNotes();
            }
            string propertyName = e.PropertyName;
            if (propertyName == StringTable.cwao(49756) || propertyName == StringTable.cwao(49782))
            {
                Person.OnPropertyChanged("NoteText");
            }
        }

        internal void Clear()
        {
            // Either guard ends the call. A second call finds Person null, so the work below runs
            // at most once per tracker.
            if (Person == null)
            {
                return;
            }
            if (!attached)
            {
                return;
            }
            // Cleared before any unsubscribing, so a collection event raised during teardown does
            // not re-hook items.
            attached = false;

            foreach (var note in Person.Notes.Notes.ToList())
            {
                note.PropertyChanged -= Note_PropertyChanged;
            }

            foreach (var name in Person.Names.Names.ToList())
            {
                name.PropertyChanged -= Name_PropertyChanged;
            }

            // Every fact has all five item handlers removed, whatever its tag, even though each
            // hook pass attached only some of them to facts with particular tags.
            foreach (var f in Person.Facts.ToList())
            {
                f.PropertyChanged -= Fact_PropertyChanged;
                f.AgeAtEvent.PropertyChanged -= FactAge_PropertyChanged;
                f.FactDate.PropertyChanged -= FactDate_PropertyChanged;
                f.PlaceDetails.PropertyChanged -= FactPlace_PropertyChanged;
                f.Address.PropertyChanged -= Address_PropertyChanged;
            }

            Person.Biology.PropertyChanged -= Biology_PropertyChanged;
            Person.Facts.CollectionChanged -= Facts_CollectionChanged;
            Person.Names.Names.CollectionChanged -= Names_CollectionChanged;
            Person.Notes.Notes.CollectionChanged -= Notes_CollectionChanged;
            // Done last because the unsubscribe lines above still need the person to reach its
            // collections.
            Person = null;
        }
    }
}
