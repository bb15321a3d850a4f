/*
 * Counts progress through a rubric cleanup pass behind the IProgression interface. A reader-writer
 * lock guards the counters. The constructor sizes the total from the requested operations. Callers
 * advance the count with Step or by setting CurrentRubric or CurrentValue, and Percentage reads
 * both values under one reader lock.
 */
using System;

using Tools;

namespace N4DS.Database
{
    public class CleanupProgress : IProgression
    {
        #region Enums
        /// <summary>
        /// Calculate is zero, so it adds nothing to the total and cannot be tested as a flag.
        /// </summary>
        [Flags]
        public enum Operations
        {
            Calculate = 0,
            Sort = 1 << 0,
            Check = 1 << 1
        }
        #endregion

        #region Members
        private int _totalRubricCount;

        private int _currentRubric;

        /// <summary>
        /// Guards both _totalRubricCount and _currentRubric.
        /// </summary>
        private OptimizedLock OptimizedLock = new OptimizedLock();
        #endregion

        #region Constructors
        /// <summary>
        /// Sort counts one step per rubric and Check counts two. For example, total 100 with
        /// Sort|Check gives 300, while Calculate alone gives 0.
        /// </summary>
        public CleanupProgress(int total, Operations operations)
        {
            _totalRubricCount = 0;
            if ((operations & Operations.Sort) != 0)
                _totalRubricCount += total;

            if ((operations & Operations.Check) != 0)
                _totalRubricCount += 2 * total;
        }
        #endregion

        #region IProgression Members
        #region Synchronized Public Properties
        public int TotalRubricCount
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                    return _totalRubricCount;
            }
        }

        public int CurrentRubric
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                    return _currentRubric;
            }
            set
            {
                using (OptimizedLock.AcquireWriterLock())
                    _currentRubric = value;
            }
        }

        public int Percentage
        {
            get
            {
                using (OptimizedLock.AcquireReaderLock())
                {
                    // A zero total returns 0 instead of dividing by zero, and an overshoot is
                    // capped at 100. Integer division rounds down: 150 of 300 gives 50, and 1 of 3
                    // gives 33.
                    if (_totalRubricCount == 0)
                        return 0;
                    else if (_currentRubric > _totalRubricCount)
                        return 100;
                    else
                        return _currentRubric * 100 / _totalRubricCount;
                }
            }
        }
        #endregion

        /// <summary>
        /// The increment is taken under the writer lock so that concurrent steps are not lost.
        /// </summary>
        public void Step()
        {
            using (OptimizedLock.AcquireWriterLock())
                _currentRubric++;
        }
        #endregion

        #region IProgression Members


        /// <summary>
        /// Maps the interface value onto the locked CurrentRubric. MaxValue reads TotalRubricCount
        /// in the same way.
        /// </summary>
        public int CurrentValue
        {
            get
            {
                return CurrentRubric;
            }
            set
            {
                CurrentRubric = value;
            }
        }

        public string StatusMessage
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int MaxValue
        {
            get
            {
                return TotalRubricCount;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void Reset()
        {
            throw new NotImplementedException();
        }



        public void RefreshProgression(string message, int value)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
