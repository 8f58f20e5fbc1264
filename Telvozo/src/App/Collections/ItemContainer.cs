/*
 * A generic holder pairing one item of any type with three independent flags for read-only,
 * visible and private; the flags are only stored, and nothing here reads them or links them to the
 * item.
 */
namespace App.Collections
{
    internal class ItemContainer<T>
    {
        /// <summary>
        /// Holds default(T) until Item is set, so null for reference types.
        /// </summary>
        private T item;
        private bool isReadOnly;
        /// <summary>
        /// Like the other flags, starts false, so a new container is hidden until SetVisible(true).
        /// </summary>
        private bool isVisible;
        private bool isPrivate;

        public T Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
            }
        }

        /// <summary>
        /// Visibility uses a method pair rather than a property, so callers use GetVisible and
        /// SetVisible.
        /// </summary>
        public bool GetVisible()
        {
            return isVisible;
        }

        public void SetVisible(bool value)
        {
            isVisible = value;
        }

        public bool IsPrivate
        {
            get
            {
                return isPrivate;
            }
            set
            {
                isPrivate = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemContainer()
        {
        }
    }
}
