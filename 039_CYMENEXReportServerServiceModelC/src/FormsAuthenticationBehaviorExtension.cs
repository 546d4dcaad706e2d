/*
 * WCF configuration element that registers FormsAuthenticationEndpointBehavior for use in config
 * files, creating one behavior instance on the first request and reusing it afterwards.
 */
using System.ServiceModel.Configuration;
using System;

namespace CYMENEX.ReportServer.ServiceModel.Client {
    public class FormsAuthenticationBehaviorExtension : BehaviorExtensionElement {
        private FormsAuthenticationEndpointBehavior formsAuthenticationEndpointBehavior;
        public override Type BehaviorType {
            get { return typeof(FormsAuthenticationEndpointBehavior); }
        }

        protected override object CreateBehavior() {
            // Lazy creation means repeated CreateBehavior calls on this element return the same
            // object, so any state it holds is shared.
            if(formsAuthenticationEndpointBehavior == null) {
                formsAuthenticationEndpointBehavior = new FormsAuthenticationEndpointBehavior();
            }
            return formsAuthenticationEndpointBehavior;
        }
    }
}
