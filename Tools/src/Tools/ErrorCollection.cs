/*
 * Keeps a list of Error items with running counts of warnings and fatal errors. The counts are
 * updated in the insert, remove and clear hooks that Collection<T> mutations go through, so
 * IsFatal needs no scan.
 */
using System.Collections.ObjectModel;

namespace Tools
{
    public class ErrorCollection : Collection<Error>
    {
        private int fatalCount;
        private int warningCount;

        public int FatalCount
        {
            get { return this.fatalCount; }
            set { this.fatalCount = value; }
        }

        public int WarningCount
        {
            get { return this.warningCount; }
            set { this.warningCount = value; }
        }

        public bool IsFatal
        {
            get { return this.fatalCount > 0; }
        }

        /// <summary>
        /// Each item goes through Add and so through InsertItem, which means the counts grow with
        /// the copied errors.
        /// </summary>
        public void Add(ErrorCollection errors)
        {
            foreach (Error item in errors)
            {
                this.Add(item);
            }
        }

        protected override void InsertItem(int index, Error item)
        {
            base.InsertItem(index, item);

            // Any type other than Warning is counted as fatal.
            if (item.Type == Error.ErrorType.Warning)
                this.warningCount++;
            else
                this.fatalCount++;
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal, since afterwards the index no longer points to it.
            Error item = this[index];

            if (item.Type == Error.ErrorType.Fatal)
                this.fatalCount--;
            else
                this.warningCount--;

            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();

            this.warningCount = 0;
            this.fatalCount = 0;
        }
    }
}
