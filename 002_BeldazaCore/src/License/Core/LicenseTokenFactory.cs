/*
 * Creates license tokens from definitions. A token gets this factory's owning checker only when
 * its definition asks for tracking, and that owner is what Dispose uses to release concurrent
 * usage. Forbidding tokens never get an owner and can carry the protector status that caused the
 * refusal. The GUI detail flags read that status.
 */
using System;
using System.Collections.Generic;
using FenteLio.License;
using Beldaza.LicenseProtector;

namespace Beldaza.Core.License.Core
{

    internal sealed class LicenseTokenFactory
    {

        private IndividualLicenseChecker LicenseOwner { get; set; }

        public LicenseTokenFactory(IndividualLicenseChecker licenseOwner)
        {
            LicenseOwner = licenseOwner;
        }


        public ILicenseToken CreateDemoToken(LicenseTokenDefinition definition)
        {
            // The owner is passed only for tracked definitions, so untracked demo tokens release
            // nothing when disposed.
            return new LicenseToken(definition.KeepTrackOfThisLicense ? LicenseOwner : null, definition)
            {
                Allowed = true,
                IsDemoMode = true
            };
        }

        public void EnableDemoMode(ILicenseToken token)
        {
            // Tokens not made by this factory are left unchanged.
            if (token is LicenseToken)
            {
                ((LicenseToken)token).IsDemoMode = true;
            }
        }

        public ILicenseToken CreateAllowedToken(LicenseTokenDefinition definition)
        {
            // The owner is passed only for tracked definitions. For example, a concurrent module
            // gets an owner and releases its seat on Dispose, while a yes/no module does not.
            return new LicenseToken(definition.KeepTrackOfThisLicense ? LicenseOwner : null, definition)
            {
                Allowed = true,
                IsDemoMode = false
            };
        }

        public ILicenseToken CreateForbiddingToken(LicenseTokenDefinition definition)
        {
            // Forbidding tokens are always created without an owner, so disposing them does
            // nothing, and they are marked as demo as well as not allowed.
            return new LicenseToken(definition)
            {
                Allowed = false,
                IsDemoMode = true
            };
        }

        public ILicenseToken CreateForbiddingToken(LicenseTokenDefinition definition, ISmartLicenseProtectorStatus errorStatus)
        {
            // Copies the status message into the description and keeps the status so the
            // IsUserDeactivated, IsTampered and IsExpired flags reflect the failure.
            return new LicenseToken(definition)
            {
                Allowed = false,
                IsDemoMode = true,
                LicenseDescription = errorStatus.Message,
                ErrorStatus = errorStatus
            };
        }



        private class LicenseToken : ILicenseToken, IDisposable, ILicenseTokenDetails, ILicenseTokenDependencies
        {
            /// <summary>
            /// Null for untracked tokens. Set to null after the first Dispose.
            /// </summary>
            IndividualLicenseChecker m_licenseOwner;

            public LicenseToken(LicenseTokenDefinition definition)
                : this(null, definition)
            {
            }

            public LicenseToken(IndividualLicenseChecker licenseOwner, LicenseTokenDefinition definition)
            {
                m_licenseOwner = licenseOwner;

                Location = definition.LicenseLocation;
                ErrorStatus = null;
                LicenseType = definition.LicenseType;
                InternalModuleName = definition.InternalModuleName;
                LicenseDescription = definition.Description;
                // The list starts empty, and only AddConstitutingModuleName grows it. StopLicense
                // releases each listed name.
                ConstitutingModulesList = new List<string>();
            }

            #region ILicenseToken Members

            public LicenseModuleType LicenseType { get; set; }
            public string InternalModuleName { get; set; }
            public LicenseLocation Location { get; set; }
            public bool Allowed { get; set; }
            public bool IsDemoMode { get; set; }
            public string LicenseDescription { get; set; }

            #endregion

            IList<string> ConstitutingModulesList {get; set;}
            public void AddConstitutingModuleName(string moduleName) 
            {
                ConstitutingModulesList.Add(moduleName);
            }

            public IEnumerable<string> ConstitutingModuleNames
            {
                get { return ConstitutingModulesList; }
            }

            #region Details for hte GUI

            internal ISmartLicenseProtectorStatus ErrorStatus { get; set; }

            /// <summary>
            /// A missing status reads as Passed, so allowed tokens report no user-deactivated,
            /// tampered or expired state.
            /// </summary>
            internal SmartLicenseProtectorStatusCode ErrorCode
            {
                get
                {
                    return ErrorStatus == null ? SmartLicenseProtectorStatusCode.Passed : ErrorStatus.Code;
                }
            }

            public bool IsUserDeactivated
            {
                get { return ErrorCode == SmartLicenseProtectorStatusCode.UserDeactivated; }
            }

            public bool IsTampered
            {
                get { return ErrorCode == SmartLicenseProtectorStatusCode.LicenseTampered; }
            }

            public bool IsExpired
            {
                get { return ErrorCode == SmartLicenseProtectorStatusCode.LicenseExpired; }
            }

            #endregion

            public void Dispose()
            {

                // Clearing the owner after StopLicense makes a second Dispose a no-op, so a seat
                // is not released twice.
                if (m_licenseOwner != null)
                {
                    
                    m_licenseOwner.StopLicense(this);
                    m_licenseOwner = null;
                }
            }
        }

    }
}
