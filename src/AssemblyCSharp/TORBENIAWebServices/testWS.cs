/*
 * Declares one delegate type and nothing else; the imported web-service namespaces go unused here.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace AssemblyCSharp.TORBENIAWebServices
{
    public delegate void TestCompletedEventHandler(object sender, TestCompletedEventArgs args);
}
