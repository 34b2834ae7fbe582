/*
 * Calls the game's SOAP web service synchronously. Each public method packs its arguments into an
 * object array in parameter order and passes it, with the operation name, to
 * SoapHttpClientProtocol.Invoke, which sends the request to Url and returns the response's values.
 * Element 0 of that array is the operation's return value, cast to the method's return type. The
 * constructor reads Url once, so later changes to the environment variable don't reach an existing
 * instance.
 */
using System;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace AssemblyCSharp.TORBENIAWebServices
{
    /// <summary>
    /// SOAP client of the game's web service (SOAP 1.1, document/literal). Its address comes from
    /// WEBSERVICE_URL, else the service on this machine.
    /// </summary>
    [WebServiceBinding(Name = "TORBENIAWebInterfaceSoap", Namespace = ServiceNamespace)]
    public class TORBENIAWebInterface : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used both as the XML namespace of requests and responses and as the prefix of each
        /// SOAPAction; the Test call's action, for example, is this namespace followed by Test.
        /// </summary>
        public const string ServiceNamespace = "http://tempuri.org/";
        public const string DefaultUrl = "http://127.0.0.1:8085/TORBENIAWebInterface.asmx";

        public TORBENIAWebInterface()
        {
            // An unset variable gives null and falls back to DefaultUrl; a value that is set is
            // used unchanged.
            this.Url = Environment.GetEnvironmentVariable("WEBSERVICE_URL") ?? DefaultUrl;
        }

        /// <summary>
        /// In wrapped document/literal style, the arguments travel as child elements of one element
        /// named after the operation, and the response wraps its result the same way.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Test", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Test(string text)
        {
            // Invoke looks up this method's SOAP metadata by the name passed, so the name must
            // match the method name. A SOAP fault from the server is thrown as SoapException
            // rather than returned.
            object[] results = this.Invoke("Test", new object[] { text });
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "PostScore", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int PostScore(string uniqueIdentifier, int gameId, int playerId, int score, int currentLevel, int gameCompleted)
        {
            // The argument order must match the parameter list, because Invoke pairs values with
            // parameters by position.
            object[] results = this.Invoke("PostScore", new object[] { uniqueIdentifier, gameId, playerId, score, currentLevel, gameCompleted });
            // The cast unboxes the deserialized return value; a fault has already thrown inside
            // Invoke, so this line is reached only on a successful response.
            return (int)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "PostPlayer", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int PostPlayer(string uniqueIdentifier, string playerName, string unused3, string unused4, string playerEmail, string unused6, string unused7, string unused8, string unused9, string unused10, string unused11, string unused12, string unused13, string unused14, string unused15, string unused16, string unused17, string unused18)
        {
            // 18 string values, passed in the same order as the parameters.
            object[] results = this.Invoke("PostPlayer", new object[] { uniqueIdentifier, playerName, unused3, unused4, playerEmail, unused6, unused7, unused8, unused9, unused10, unused11, unused12, unused13, unused14, unused15, unused16, unused17, unused18 });
            return (int)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "PostDevice", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int PostDevice(string deviceModel, string deviceName, string deviceType, string uniqueIdentifier, string deviceUniqueIdentifier, string graphicsDeviceID, string graphicsDeviceName, string graphicsDeviceVendor, string graphicsDeviceVendorID, string graphicsDeviceVersion, string graphicsMemorySize, string graphicsPixelFillrate, string graphicsShaderLevel, string npotSupport, string operatingSystem, string processorCount, string processorType, string supportedRenderTargetCount, string supports3DTextures, string supportsAccelerometer, string supportsComputeShaders, string supportsGyroscope, string supportsImageEffects, string supportsInstancing, string supportsLocationService, string supportsRenderTextures, string supportsRenderToCubemap, string supportsShadows, string supportsSparseTextures, string supportsStencil, string supportsVibration, string systemMemorySize, string unused33)
        {
            // 33 values, all strings, in parameter order, so the caller must turn numeric and
            // boolean device facts into text before the call.
            object[] results = this.Invoke("PostDevice", new object[] { deviceModel, deviceName, deviceType, uniqueIdentifier, deviceUniqueIdentifier, graphicsDeviceID, graphicsDeviceName, graphicsDeviceVendor, graphicsDeviceVendorID, graphicsDeviceVersion, graphicsMemorySize, graphicsPixelFillrate, graphicsShaderLevel, npotSupport, operatingSystem, processorCount, processorType, supportedRenderTargetCount, supports3DTextures, supportsAccelerometer, supportsComputeShaders, supportsGyroscope, supportsImageEffects, supportsInstancing, supportsLocationService, supportsRenderTextures, supportsRenderToCubemap, supportsShadows, supportsSparseTextures, supportsStencil, supportsVibration, systemMemorySize, unused33 });
            return (int)results[0];
        }
    }
}
