/*
 * Declares two delegate types that share the same void (object, args) shape and differ only in
 * their event-args type.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace AssemblyCSharp.TORBENIAWebServices
{
    /// <summary>
    /// A handler written for TestMethodDecCompletedEventArgs cannot be attached where the Enc
    /// delegate is expected, because the argument types differ.
    /// </summary>
    public delegate void TestMethodDecCompletedEventHandler(object sender, TestMethodDecCompletedEventArgs args);
    public delegate void TestMethodEncCompletedEventHandler(object sender, TestMethodEncCompletedEventArgs args);
}
