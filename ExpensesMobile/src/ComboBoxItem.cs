/*
 * Pairs display text with an arbitrary tag object, so a list control shows the text while callers
 * keep the tag.
 */
namespace ExpensesMobile
{
    class ComboBoxItem
    {
        protected string _Contents;
        protected object _Tag;


        public string Contents
        {
            get { return _Contents; }
            set { _Contents = value; }
        }

        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        public ComboBoxItem (string contents, object tag)
        {
            _Contents = contents;
            _Tag = tag;
        }

        /// <summary>
        /// List controls display this text for the item.
        /// </summary>
        public override string ToString()
        {
            return _Contents;
        }
    }
}
