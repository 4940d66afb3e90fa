/*
 * Carries the old and new string values along with the property name, extending the standard
 * property-change event arguments so that handlers can compare both values.
 */
namespace Quanotra.BatchTool
{
    public class PropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
    {
        /// <summary>
        /// The name is passed on to the base class, which exposes it as PropertyName.
        /// </summary>
        public PropertyChangedEventArgs(string name, string oldValue, string newValue)
            : base(name)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }


        public string OldValue
        {
            get
            {
                return this.oldValue;
            }
        }

        public string NewValue
        {
            get
            {
                return this.newValue;
            }
        }


        private readonly string oldValue;
        private readonly string newValue;
    }
}
