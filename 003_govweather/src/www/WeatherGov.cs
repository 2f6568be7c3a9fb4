/*
 * Calls the weather.gov NDFD SOAP service over HTTP and defines the enums whose values go into
 * those calls. ndfdXML inherits its request handling from SoapHttpClientProtocol and sets only the
 * endpoint. Each of its three methods packs its arguments into an object array and passes it with
 * the operation name to Invoke, then casts the first returned value to a string of DWML XML for
 * the caller to parse. The SoapEnum attributes set the text sent on the wire, so
 * formatType.Item24hourly goes out as "24 hourly" and productType.timeseries as "time-series".
 */
namespace gov.weather.www {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.weather.gov/forecasts/xml/DWMLgen/schema/DWML.xsd")]
    public enum sectorType {
        
        /// <remarks/>
        conus,
        
        /// <remarks/>
        nhemi,
        
        /// <remarks/>
        alaska,
        
        /// <remarks/>
        guam,
        
        /// <remarks/>
        hawaii,
        
        /// <remarks/>
        puertori,
        
        /// <remarks/>
        npacocn,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.weather.gov/forecasts/xml/DWMLgen/schema/DWML.xsd")]
    public enum productType {
        
        /// <remarks/>
        [System.Xml.Serialization.SoapEnumAttribute("time-series")]
        timeseries,
        
        /// <remarks/>
        glance,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.weather.gov/forecasts/xml/DWMLgen/schema/DWML.xsd")]
    public enum formatType {
        
        /// <remarks/>
        [System.Xml.Serialization.SoapEnumAttribute("24 hourly")]
        Item24hourly,
        
        /// <remarks/>
        [System.Xml.Serialization.SoapEnumAttribute("12 hourly")]
        Item12hourly,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.weather.gov/forecasts/xml/DWMLgen/schema/DWML.xsd")]
    public enum compTypeType {
        
        /// <remarks/>
        IsEqual,
        
        /// <remarks/>
        Between,
        
        /// <remarks/>
        GreaterThan,
        
        /// <remarks/>
        GreaterThanEqualTo,
        
        /// <remarks/>
        LessThan,
        
        /// <remarks/>
        LessThanEqualTo,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://www.weather.gov/forecasts/xml/DWMLgen/schema/DWML.xsd")]
    public enum featureTypeType {
        
        /// <remarks/>
        Forecast_Gml2Point,
        
        /// <remarks/>
        Forecast_Gml2AllWx,
        
        /// <remarks/>
        Forecast_GmlsfPoint,
        
        /// <remarks/>
        Forecast_GmlObs,
        
        /// <remarks/>
        NdfdMultiPointCoverage,

        /// <remarks/>
        Ndfd_KmlPoint,
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ndfdXMLBinding", Namespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl")]
    public class ndfdXML : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ndfdXML() {
            // Every call posts to this endpoint; Url can be reassigned after construction to point
            // the proxy elsewhere.
            this.Url = "http://www.weather.gov/forecasts/xml/SOAP_server/ndfdXMLserver.php";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl#LatLonListZipCode", RequestNamespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl", ResponseNamespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl")]
        [return: System.Xml.Serialization.SoapElementAttribute("listLatLonOut")]
        public string LatLonListZipCode(string zipCodeList) {
            // The operation name passed to Invoke must match the operation named in the method's
            // SoapRpcMethod attribute, and the array holds the arguments in the method's parameter
            // order. zipCodeList goes out as one string, so several codes travel in a single
            // request.
            object[] results = this.Invoke("LatLonListZipCode", new object[] {
                        zipCodeList});
            // The single return value is the listLatLonOut element, which holds XML text rather
            // than parsed coordinates.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl#NDFDgenByDay", RequestNamespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl", ResponseNamespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl")]
        [return: System.Xml.Serialization.SoapElementAttribute("dwmlByDayOut")]
        public string NDFDgenByDay(decimal latitude, decimal longitude, [System.Xml.Serialization.SoapElementAttribute(DataType="date")] System.DateTime startDate, [System.Xml.Serialization.SoapElementAttribute(DataType="integer")] string numDays, formatType format) {
            // Arguments follow the method signature in order. startDate is typed as an XML date,
            // so only its date part is serialized. numDays is a string typed as an integer, so it
            // must hold digits such as "7".
            object[] results = this.Invoke("NDFDgenByDay", new object[] {
                        latitude,
                        longitude,
                        startDate,
                        numDays,
                        format});
            // Returns the dwmlByDayOut element as raw DWML XML covering the requested days.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl#NDFDgenByDayLatLonList", RequestNamespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl", ResponseNamespace="http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl")]
        [return: System.Xml.Serialization.SoapElementAttribute("dwmlByDayOut")]
        public string NDFDgenByDayLatLonList(string listLatLon, [System.Xml.Serialization.SoapElementAttribute(DataType="date")] System.DateTime startDate, [System.Xml.Serialization.SoapElementAttribute(DataType="integer")] string numDays, formatType format) {
            // Same as NDFDgenByDay except that one listLatLon string replaces the separate
            // latitude and longitude, so a single request covers every coordinate pair in the
            // list.
            object[] results = this.Invoke("NDFDgenByDayLatLonList", new object[] {
                        listLatLon,
                        startDate,
                        numDays,
                        format});
            // One XML document comes back for all locations; callers tell the locations apart by
            // their location-key elements.
            return ((string)(results[0]));
        }
    }
}
