/*
 * Holds a schema lock on a feature class for the lifetime of a disposable object. The derived
 * classes raise the lock to exclusive in their constructors, and disposal or finalization lowers
 * it back to shared. The strict variant throws SmartSchemaLockException when the exclusive lock
 * can't be taken. The weak variant quietly holds nothing when other locks are reported. A feature
 * class that does not implement ISchemaLock is left unlocked.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using MelvoMex.Properties;

namespace MelvoMex.Dataset
{
    public abstract class SmartSchemaLocker : IDisposable
    {
        /// <summary>
        /// Clearing the field makes repeated Dispose calls change nothing.
        /// </summary>
        private void Unlock()
        {
            if (m_schemaLock != null)
            {
                m_schemaLock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
            }
            m_schemaLock = null;
        }

        protected ISchemaLock m_schemaLock;

        #region IDisposable Members

        ~SmartSchemaLocker()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
            Unlock();
        }

        #endregion

        protected SmartSchemaLocker()
        {
        }
    }

    public class SmartWeakExclusiveSchemaLocker : SmartSchemaLocker
    {
        public SmartWeakExclusiveSchemaLocker(IFeatureClass featureClass)
        {
            TryLockExclusive(featureClass);
        }

        /// <summary>
        /// Takes the exclusive lock only when no schema lock besides this process's own shared
        /// lock is reported; otherwise it holds nothing and disposing changes nothing.
        /// </summary>
        private void TryLockExclusive(IFeatureClass featureClass)
        {
            m_schemaLock = featureClass as ISchemaLock;
            if (m_schemaLock == null)
            {
                return;
            }
            IEnumSchemaLockInfo enumLock;
            m_schemaLock.GetCurrentSchemaLocks(out enumLock);
            int lockCount = 0;
            // Every reported lock is counted, including this process's shared one; a count of zero
            // or one lets the exclusive lock be requested.
            while (enumLock.Next() != null)
            {
                lockCount++;
            }
            if (lockCount > 1)
            {
                m_schemaLock = null;
                return;
            }
            // Errors here propagate unwrapped, unlike in SmartExclusiveSchemaLocker.
            m_schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
        }
    }

    public class SmartExclusiveSchemaLocker : SmartSchemaLocker
    {
        public SmartExclusiveSchemaLocker(IFeatureClass featureClass)
        {
            LockExclusive(featureClass);
        }

        private void LockExclusive(IFeatureClass featureClass)
        {
            try
            {
                m_schemaLock = featureClass as ISchemaLock;
                if (m_schemaLock == null)
                {
                    return;
                }
                m_schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
            }
            catch (Exception ex)
            {
                // Any failure in the lock change is rethrown wrapped, with the original kept as
                // the inner exception.
                throw new SmartSchemaLockException(ex);
            }
        }
    }

    public class SmartSchemaLockException : Exception
    {
        public SmartSchemaLockException(Exception innerException)
            : base(Resources.CAN_T_LOCK_CLASS_SCHEMA, innerException)
        {
        }
    }
}
