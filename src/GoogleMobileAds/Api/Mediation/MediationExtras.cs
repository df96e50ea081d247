/*
 * Abstract holder of string key-value extras for ad mediation; each subclass must supply the
 * builder class names for Android and iOS.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras
    {
        public MediationExtras()
        {

            Extras = new Dictionary<string, string>();

        }

        public Dictionary<string, string> Extras { get; protected set; }

        public abstract string AndroidMediationExtraBuilderClassName { get; }

        public abstract string IOSMediationExtraBuilderClassName { get; }
    }
}
