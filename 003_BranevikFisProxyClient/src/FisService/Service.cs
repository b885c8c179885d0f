namespace Branevik.FisProxyClient.FisService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ResetPasswordCompletedEventHandler(object sender, ResetPasswordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetFisDataCompletedEventHandler(object sender, GetFisDataCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ChangePasswordCompletedEventHandler(object sender, ChangePasswordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ChangeSecretCompletedEventHandler(object sender, ChangeSecretCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fidelity.branevik.com/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum FisMatchCode {
        
        SuccessfulNoExactMatch,
        
        SuccessfulMultipleMatch,
        
        SuccessfulNoError,
        
        UnsuccessfulInternalError,
        
        UnsuccessfulInvalidAddress,
        
        UnsuccessfulNoncoverageArea,
        
        UnsuccessfulNoLocationsFound,
        
        UnsuccessfulBranevikError,
    }
}
