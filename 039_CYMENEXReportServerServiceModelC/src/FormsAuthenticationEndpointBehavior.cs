/*
 * Gives a WCF client endpoint one cookie jar. The inspector stores the Set-Cookie headers of each
 * HTTP reply in a CookieContainer and writes the matching Cookie header onto later requests.
 * BeforeSendRequest returns the request URI as correlation state, and AfterReceiveReply stores the
 * cookies under that same URI. This keeps cookies scoped to the address they came from.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace CYMENEX.ReportServer.ServiceModel.Client {
    /// <summary>
    /// Keeps the cookies the report server sets, the forms-authentication ticket among them, and
    /// sends them with every later request of the endpoint.
    /// </summary>
    public class FormsAuthenticationEndpointBehavior : IEndpointBehavior {
        /// <summary>
        /// There is one inspector, and so one cookie container, per behavior instance, shared by
        /// every client runtime the behavior is applied to.
        /// </summary>
        private readonly CookieMessageInspector inspector = new CookieMessageInspector();

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) {
            clientRuntime.MessageInspectors.Add(inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) {
        }

        public void Validate(ServiceEndpoint endpoint) {
        }

        class CookieMessageInspector : IClientMessageInspector {
            private readonly CookieContainer cookies = new CookieContainer();

            public object BeforeSendRequest(ref Message request, IClientChannel channel) {
                // An explicit To header takes precedence over the channel address, so cookies
                // follow the message's actual destination.
                Uri uri = request.Headers.To ?? channel.RemoteAddress.Uri;
                string cookieHeader = cookies.GetCookieHeader(uri);
                if(!string.IsNullOrEmpty(cookieHeader)) {
                    object property;
                    HttpRequestMessageProperty httpRequest;
                    // An HTTP property that is already attached is reused so its other headers
                    // survive; otherwise a new one is added.
                    if(request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property)) {
                        httpRequest = (HttpRequestMessageProperty)property;
                    } else {
                        httpRequest = new HttpRequestMessageProperty();
                        request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
                    }
                    // This replaces any Cookie header already on the request.
                    httpRequest.Headers[HttpRequestHeader.Cookie] = cookieHeader;
                }
                // AfterReceiveReply casts this correlation state back to Uri.
                return uri;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState) {
                object property;
                if(reply == null || !reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out property)) {
                    return;
                }
                // SetCookies accepts several cookies in one comma-separated header.
                string setCookie = ((HttpResponseMessageProperty)property).Headers[HttpResponseHeader.SetCookie];
                if(!string.IsNullOrEmpty(setCookie)) {
                    cookies.SetCookies((Uri)correlationState, setCookie);
                }
            }
        }
    }
}
