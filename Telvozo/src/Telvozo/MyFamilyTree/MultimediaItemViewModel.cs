namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// One entry of the multimedia page: a file of the tree and the object it is shown for (a
    /// person, citation, source or fact; none for the plain list of files), with the picture
    /// adjustments the page applies to it while it is edited.
    /// </summary>
    public sealed class MultimediaItemViewModel : PropertyChangedBase
    {
        private bool selected;
        private float brightness;
        private float contrast;
        private float softness;
        private float lightness;
        private float sharpness;
        private float exposure;
        private float hue;
        private float saturation;

        public MultimediaItemViewModel(PackagedFile packagedFile, ObjectBase item = null)
        {
            PackagedFile = packagedFile;
            Item = item;
        }

        public PackagedFile PackagedFile { get; private set; }

        /// <summary>The object the file is shown for; null when it stands alone.</summary>
        public ObjectBase Item { get; private set; }

        /// <summary>The person the file is shown for, or null.</summary>
        public Person Person => Item as Person;

        /// <summary>The id of the object the file is shown for.</summary>
        public string ObjectReference => Item?.Id;

        /// <summary>
        /// The name of the object the file is shown for: the person's full name, the citation's
        /// or source's title, or the fact's date and place.
        /// </summary>
        public string OwnerName
        {
            get
            {
                if (Item is Person person)
                    return person.PrimaryName?.FullNamesFullSurname;
                if (Item is Citation citation)
                    return citation.DisplayTitle;
                if (Item is Source source)
                    return SourceHelper.DisplayTitle(source);
                if (Item is Fact fact)
                    return fact.FactDateAndPlace;
                return null;
            }
        }

        public bool Selected
        {
            get => this.selected;
            set { if (this.selected == value) { return; } this.selected = value; OnPropertyChanged(nameof(Selected)); }
        }

        public float Brightness
        {
            get => this.brightness;
            set { if (this.brightness == value) { return; } this.brightness = value; OnPropertyChanged(nameof(Brightness)); }
        }

        public float Contrast
        {
            get => this.contrast;
            set { if (this.contrast == value) { return; } this.contrast = value; OnPropertyChanged(nameof(Contrast)); }
        }

        public float Softness
        {
            get => this.softness;
            set { if (this.softness == value) { return; } this.softness = value; OnPropertyChanged(nameof(Softness)); }
        }

        public float Lightness
        {
            get => this.lightness;
            set { if (this.lightness == value) { return; } this.lightness = value; OnPropertyChanged(nameof(Lightness)); }
        }

        public float Sharpness
        {
            get => this.sharpness;
            set { if (this.sharpness == value) { return; } this.sharpness = value; OnPropertyChanged(nameof(Sharpness)); }
        }

        public float Exposure
        {
            get => this.exposure;
            set { if (this.exposure == value) { return; } this.exposure = value; OnPropertyChanged(nameof(Exposure)); }
        }

        public float Hue
        {
            get => this.hue;
            set { if (this.hue == value) { return; } this.hue = value; OnPropertyChanged(nameof(Hue)); }
        }

        public float Saturation
        {
            get => this.saturation;
            set { if (this.saturation == value) { return; } this.saturation = value; OnPropertyChanged(nameof(Saturation)); }
        }
    }
}
