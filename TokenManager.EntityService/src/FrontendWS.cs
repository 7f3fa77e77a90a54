// The generated half of the FrontendWS service reference: the service contract and its message types.
namespace TokenManager.EntityService.FrontendWSService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.frontend.ca/", ConfigurationName="FrontendWSService.FrontendWS")]
    public interface FrontendWS {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenResponse1 addRequestUnlockSoftToken(TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.cancelRequestResponse1 cancelRequest(TokenManager.EntityService.FrontendWSService.cancelRequestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.changePINSoftTokenResponse1 changePINSoftToken(TokenManager.EntityService.FrontendWSService.changePINSoftTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMResponse1 checkRequestRenewByTM(TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getCertByRequestResponse1 getCertByRequest(TokenManager.EntityService.FrontendWSService.getCertByRequestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getCertByTMResponse1 getCertByTM(TokenManager.EntityService.FrontendWSService.getCertByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getCertificateResponse1 getCertificate(TokenManager.EntityService.FrontendWSService.getCertificateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getCertificateTMResponse1 getCertificateTM(TokenManager.EntityService.FrontendWSService.getCertificateTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getInfoCertResponse1 getInfoCert(TokenManager.EntityService.FrontendWSService.getInfoCertRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getInfoRequestConfigResponse1 getInfoRequestConfig(TokenManager.EntityService.FrontendWSService.getInfoRequestConfigRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getNotificationByTMResponse1 getNotificationByTM(TokenManager.EntityService.FrontendWSService.getNotificationByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getPINSoftTokenResponse1 getPINSoftToken(TokenManager.EntityService.FrontendWSService.getPINSoftTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getRealTimeCertsResponse1 getRealTimeCerts(TokenManager.EntityService.FrontendWSService.getRealTimeCertsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getRequestConfigResponse1 getRequestConfig(TokenManager.EntityService.FrontendWSService.getRequestConfigRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getRequestTypeResponse1 getRequestType(TokenManager.EntityService.FrontendWSService.getRequestTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMResponse1 getValidatyTimeByTM(TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.newCertResponse1 newCert(TokenManager.EntityService.FrontendWSService.newCertRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.newCertTMResponse1 newCertTM(TokenManager.EntityService.FrontendWSService.newCertTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.payCardMobileResponse1 payCardMobile(TokenManager.EntityService.FrontendWSService.payCardMobileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.registerSoftTokenResponse1 registerSoftToken(TokenManager.EntityService.FrontendWSService.registerSoftTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.renewCertResponse1 renewCert(TokenManager.EntityService.FrontendWSService.renewCertRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.renewCertTMResponse1 renewCertTM(TokenManager.EntityService.FrontendWSService.renewCertTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.requestRenewByTMResponse1 requestRenewByTM(TokenManager.EntityService.FrontendWSService.requestRenewByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.requestRenewFullByTMResponse1 requestRenewFullByTM(TokenManager.EntityService.FrontendWSService.requestRenewFullByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.requestUnlockByTMResponse1 requestUnlockByTM(TokenManager.EntityService.FrontendWSService.requestUnlockByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.resendActiveCodeResponse1 resendActiveCode(TokenManager.EntityService.FrontendWSService.resendActiveCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.unlockByTMResponse1 unlockByTM(TokenManager.EntityService.FrontendWSService.unlockByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.updateInfoByTMResponse1 updateInfoByTM(TokenManager.EntityService.FrontendWSService.updateInfoByTMRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.updatePINSoftTokenResponse1 updatePINSoftToken(TokenManager.EntityService.FrontendWSService.updatePINSoftTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TokenManager.EntityService.FrontendWSService.updateUnlockByTMResponse1 updateUnlockByTM(TokenManager.EntityService.FrontendWSService.updateUnlockByTMRequest request);
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class addRequestUnlockSoftToken {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class addRequestUnlockSoftTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftToken addRequestUnlockSoftToken;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class addRequestUnlockSoftTokenResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class addRequestUnlockSoftTokenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenResponse addRequestUnlockSoftTokenResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class cancelRequest {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class cancelRequestRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.cancelRequest cancelRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class cancelRequestResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class cancelRequestResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.cancelRequestResponse cancelRequestResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class changePINSoftToken {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class changePINSoftTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.changePINSoftToken changePINSoftToken;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class changePINSoftTokenResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class changePINSoftTokenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.changePINSoftTokenResponse changePINSoftTokenResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class checkRequestRenewByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string certSerial { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class checkRequestRenewByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.checkRequestRenewByTM checkRequestRenewByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class checkRequestRenewByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class checkRequestRenewByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMResponse checkRequestRenewByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertByRequest {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertByRequestRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertByRequest getCertByRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertByRequestResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertByRequestResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertByRequestResponse getCertByRequestResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string certSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string csr { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertByTM getCertByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertByTMResponse getCertByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertificate {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertificateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertificate getCertificate;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertificateResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertificateResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertificateResponse getCertificateResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertificateTM {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertificateTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertificateTM getCertificateTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getCertificateTMResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCertificateTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getCertificateTMResponse getCertificateTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getInfoCert {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getInfoCertRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getInfoCert getInfoCert;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getInfoCertResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getInfoCertResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getInfoCertResponse getInfoCertResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getInfoRequestConfig {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getInfoRequestConfigRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getInfoRequestConfig getInfoRequestConfig;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getInfoRequestConfigResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getInfoRequestConfigResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getInfoRequestConfigResponse getInfoRequestConfigResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getNotificationByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNotificationByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getNotificationByTM getNotificationByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getNotificationByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNotificationByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getNotificationByTMResponse getNotificationByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getPINSoftToken {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPINSoftTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getPINSoftToken getPINSoftToken;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getPINSoftTokenResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPINSoftTokenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getPINSoftTokenResponse getPINSoftTokenResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getRealTimeCerts {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string certSerial { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRealTimeCertsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getRealTimeCerts getRealTimeCerts;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getRealTimeCertsResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRealTimeCertsResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getRealTimeCertsResponse getRealTimeCertsResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getRequestConfig {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRequestConfigRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getRequestConfig getRequestConfig;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getRequestConfigResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRequestConfigResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getRequestConfigResponse getRequestConfigResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getRequestType {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRequestTypeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getRequestType getRequestType;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getRequestTypeResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRequestTypeResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getRequestTypeResponse getRequestTypeResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getValidatyTimeByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string certSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string csr { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getValidatyTimeByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getValidatyTimeByTM getValidatyTimeByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class getValidatyTimeByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getValidatyTimeByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMResponse getValidatyTimeByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class newCert {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class newCertRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.newCert newCert;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class newCertResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class newCertResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.newCertResponse newCertResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class newCertTM {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class newCertTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.newCertTM newCertTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class newCertTMResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class newCertTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.newCertTMResponse newCertTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class payCardMobile {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class payCardMobileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.payCardMobile payCardMobile;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class payCardMobileResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class payCardMobileResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.payCardMobileResponse payCardMobileResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class registerSoftToken {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class registerSoftTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.registerSoftToken registerSoftToken;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class registerSoftTokenResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class registerSoftTokenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.registerSoftTokenResponse registerSoftTokenResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class renewCert {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewCertRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.renewCert renewCert;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class renewCertResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewCertResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.renewCertResponse renewCertResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class renewCertTM {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewCertTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.renewCertTM renewCertTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class renewCertTMResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewCertTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.renewCertTMResponse renewCertTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class requestRenewByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string certSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string csr { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string validatyTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string name { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string phone { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string email { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string certProfileId { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string certProfileName { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestRenewByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.requestRenewByTM requestRenewByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class requestRenewByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestRenewByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.requestRenewByTMResponse requestRenewByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class requestRenewFullByTM {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestRenewFullByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.requestRenewFullByTM requestRenewFullByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class requestRenewFullByTMResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestRenewFullByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.requestRenewFullByTMResponse requestRenewFullByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class requestUnlockByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string certSerial { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestUnlockByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.requestUnlockByTM requestUnlockByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class requestUnlockByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestUnlockByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.requestUnlockByTMResponse requestUnlockByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class resendActiveCode {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resendActiveCodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.resendActiveCode resendActiveCode;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class resendActiveCodeResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resendActiveCodeResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.resendActiveCodeResponse resendActiveCodeResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class unlockByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string code { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unlockByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.unlockByTM unlockByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class unlockByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unlockByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.unlockByTMResponse unlockByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class updateInfoByTM {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string tokenSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string certSerial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string email { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string phone { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class updateInfoByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.updateInfoByTM updateInfoByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class updateInfoByTMResponse {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string @return { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class updateInfoByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.updateInfoByTMResponse updateInfoByTMResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class updatePINSoftToken {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class updatePINSoftTokenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.updatePINSoftToken updatePINSoftToken;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class updatePINSoftTokenResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class updatePINSoftTokenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.updatePINSoftTokenResponse updatePINSoftTokenResponse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class updateUnlockByTM {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class updateUnlockByTMRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.updateUnlockByTM updateUnlockByTM;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.frontend.ca/")]
    public partial class updateUnlockByTMResponse {
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class updateUnlockByTMResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.frontend.ca/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.frontend.ca/")]
        public TokenManager.EntityService.FrontendWSService.updateUnlockByTMResponse updateUnlockByTMResponse;
    }
}
