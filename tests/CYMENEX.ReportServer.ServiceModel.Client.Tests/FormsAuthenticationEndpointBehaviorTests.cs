/*
 * Checks that FormsAuthenticationEndpointBehavior keeps the cookie a server sets and sends it with
 * later calls. An HttpListener on a free loopback port answers exactly two SOAP requests with a
 * fixed envelope and sets a forms cookie only on the first. A WCF channel with the behavior makes
 * two calls, and the test compares the Cookie header of each request.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace CYMENEX.ReportServer.ServiceModel.Client.Tests {
    public class FormsAuthenticationEndpointBehaviorTests {
        [ServiceContract]
        public interface IRawService {
            /// <summary>
            /// Action and ReplyAction of "*" with a raw Message let one operation send any action
            /// and accept any reply without a typed contract.
            /// </summary>
            [OperationContract(Action = "*", ReplyAction = "*")]
            Message Call(Message request);
        }

        [Fact]
        public async Task SendsTheCookieTheServerSetWithLaterRequests() {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/report/");
            listener.Start();
            var cookiesSeen = new List<string>();
            // GetContext blocks, so the two requests are served on a background task while the
            // channel calls run on the test thread.
            Task server = Task.Run(() => {
                for(int i = 0; i < 2; i++) {
                    HttpListenerContext context = listener.GetContext();
                    cookiesSeen.Add(context.Request.Headers["Cookie"]);
                    if(i == 0)
                        context.Response.AppendHeader("Set-Cookie", ".ASPXAUTH=ticket42; path=/; HttpOnly");
                    byte[] body = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><Ok xmlns=\"urn:test\"/></s:Body></s:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try {
                var factory = new ChannelFactory<IRawService>(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:" + port + "/report/svc"));
                factory.Endpoint.Behaviors.Add(new FormsAuthenticationEndpointBehavior());
                IRawService channel = factory.CreateChannel();
                channel.Call(Message.CreateMessage(MessageVersion.Soap11, "urn:login")).Close();
                channel.Call(Message.CreateMessage(MessageVersion.Soap11, "urn:report")).Close();
                factory.Close();
                // The server task must end within 10 seconds; otherwise WhenAny returns the delay
                // and the assertion fails.
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(10000)));
            } finally {
                listener.Close();
            }
            Assert.Null(cookiesSeen[0]);
            // Only the name and value come back; the path and HttpOnly attributes are not sent.
            Assert.Equal(".ASPXAUTH=ticket42", cookiesSeen[1]);
        }
    }
}
