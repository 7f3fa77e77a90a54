namespace TokenManager.EntityService.FrontendWSService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FrontendWSClient : System.ServiceModel.ClientBase<TokenManager.EntityService.FrontendWSService.FrontendWS>, TokenManager.EntityService.FrontendWSService.FrontendWS {
        
        public FrontendWSClient() {
        }
        
        public FrontendWSClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FrontendWSClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FrontendWSClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FrontendWSClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.addRequestUnlockSoftToken(TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenRequest request) {
            return base.Channel.addRequestUnlockSoftToken(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenResponse addRequestUnlockSoftToken(TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftToken addRequestUnlockSoftToken1) {
            TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenRequest inValue = new TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenRequest();
            inValue.addRequestUnlockSoftToken = addRequestUnlockSoftToken1;
            TokenManager.EntityService.FrontendWSService.addRequestUnlockSoftTokenResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).addRequestUnlockSoftToken(inValue);
            return retVal.addRequestUnlockSoftTokenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.cancelRequestResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.cancelRequest(TokenManager.EntityService.FrontendWSService.cancelRequestRequest request) {
            return base.Channel.cancelRequest(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.cancelRequestResponse cancelRequest(TokenManager.EntityService.FrontendWSService.cancelRequest cancelRequest1) {
            TokenManager.EntityService.FrontendWSService.cancelRequestRequest inValue = new TokenManager.EntityService.FrontendWSService.cancelRequestRequest();
            inValue.cancelRequest = cancelRequest1;
            TokenManager.EntityService.FrontendWSService.cancelRequestResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).cancelRequest(inValue);
            return retVal.cancelRequestResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.changePINSoftTokenResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.changePINSoftToken(TokenManager.EntityService.FrontendWSService.changePINSoftTokenRequest request) {
            return base.Channel.changePINSoftToken(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.changePINSoftTokenResponse changePINSoftToken(TokenManager.EntityService.FrontendWSService.changePINSoftToken changePINSoftToken1) {
            TokenManager.EntityService.FrontendWSService.changePINSoftTokenRequest inValue = new TokenManager.EntityService.FrontendWSService.changePINSoftTokenRequest();
            inValue.changePINSoftToken = changePINSoftToken1;
            TokenManager.EntityService.FrontendWSService.changePINSoftTokenResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).changePINSoftToken(inValue);
            return retVal.changePINSoftTokenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.checkRequestRenewByTM(TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMRequest request) {
            return base.Channel.checkRequestRenewByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMResponse checkRequestRenewByTM(TokenManager.EntityService.FrontendWSService.checkRequestRenewByTM checkRequestRenewByTM1) {
            TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMRequest();
            inValue.checkRequestRenewByTM = checkRequestRenewByTM1;
            TokenManager.EntityService.FrontendWSService.checkRequestRenewByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).checkRequestRenewByTM(inValue);
            return retVal.checkRequestRenewByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getCertByRequestResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getCertByRequest(TokenManager.EntityService.FrontendWSService.getCertByRequestRequest request) {
            return base.Channel.getCertByRequest(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getCertByRequestResponse getCertByRequest(TokenManager.EntityService.FrontendWSService.getCertByRequest getCertByRequest1) {
            TokenManager.EntityService.FrontendWSService.getCertByRequestRequest inValue = new TokenManager.EntityService.FrontendWSService.getCertByRequestRequest();
            inValue.getCertByRequest = getCertByRequest1;
            TokenManager.EntityService.FrontendWSService.getCertByRequestResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getCertByRequest(inValue);
            return retVal.getCertByRequestResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getCertByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getCertByTM(TokenManager.EntityService.FrontendWSService.getCertByTMRequest request) {
            return base.Channel.getCertByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getCertByTMResponse getCertByTM(TokenManager.EntityService.FrontendWSService.getCertByTM getCertByTM1) {
            TokenManager.EntityService.FrontendWSService.getCertByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.getCertByTMRequest();
            inValue.getCertByTM = getCertByTM1;
            TokenManager.EntityService.FrontendWSService.getCertByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getCertByTM(inValue);
            return retVal.getCertByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getCertificateResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getCertificate(TokenManager.EntityService.FrontendWSService.getCertificateRequest request) {
            return base.Channel.getCertificate(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getCertificateResponse getCertificate(TokenManager.EntityService.FrontendWSService.getCertificate getCertificate1) {
            TokenManager.EntityService.FrontendWSService.getCertificateRequest inValue = new TokenManager.EntityService.FrontendWSService.getCertificateRequest();
            inValue.getCertificate = getCertificate1;
            TokenManager.EntityService.FrontendWSService.getCertificateResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getCertificate(inValue);
            return retVal.getCertificateResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getCertificateTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getCertificateTM(TokenManager.EntityService.FrontendWSService.getCertificateTMRequest request) {
            return base.Channel.getCertificateTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getCertificateTMResponse getCertificateTM(TokenManager.EntityService.FrontendWSService.getCertificateTM getCertificateTM1) {
            TokenManager.EntityService.FrontendWSService.getCertificateTMRequest inValue = new TokenManager.EntityService.FrontendWSService.getCertificateTMRequest();
            inValue.getCertificateTM = getCertificateTM1;
            TokenManager.EntityService.FrontendWSService.getCertificateTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getCertificateTM(inValue);
            return retVal.getCertificateTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getInfoCertResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getInfoCert(TokenManager.EntityService.FrontendWSService.getInfoCertRequest request) {
            return base.Channel.getInfoCert(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getInfoCertResponse getInfoCert(TokenManager.EntityService.FrontendWSService.getInfoCert getInfoCert1) {
            TokenManager.EntityService.FrontendWSService.getInfoCertRequest inValue = new TokenManager.EntityService.FrontendWSService.getInfoCertRequest();
            inValue.getInfoCert = getInfoCert1;
            TokenManager.EntityService.FrontendWSService.getInfoCertResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getInfoCert(inValue);
            return retVal.getInfoCertResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getInfoRequestConfigResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getInfoRequestConfig(TokenManager.EntityService.FrontendWSService.getInfoRequestConfigRequest request) {
            return base.Channel.getInfoRequestConfig(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getInfoRequestConfigResponse getInfoRequestConfig(TokenManager.EntityService.FrontendWSService.getInfoRequestConfig getInfoRequestConfig1) {
            TokenManager.EntityService.FrontendWSService.getInfoRequestConfigRequest inValue = new TokenManager.EntityService.FrontendWSService.getInfoRequestConfigRequest();
            inValue.getInfoRequestConfig = getInfoRequestConfig1;
            TokenManager.EntityService.FrontendWSService.getInfoRequestConfigResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getInfoRequestConfig(inValue);
            return retVal.getInfoRequestConfigResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getNotificationByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getNotificationByTM(TokenManager.EntityService.FrontendWSService.getNotificationByTMRequest request) {
            return base.Channel.getNotificationByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getNotificationByTMResponse getNotificationByTM(TokenManager.EntityService.FrontendWSService.getNotificationByTM getNotificationByTM1) {
            TokenManager.EntityService.FrontendWSService.getNotificationByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.getNotificationByTMRequest();
            inValue.getNotificationByTM = getNotificationByTM1;
            TokenManager.EntityService.FrontendWSService.getNotificationByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getNotificationByTM(inValue);
            return retVal.getNotificationByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getPINSoftTokenResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getPINSoftToken(TokenManager.EntityService.FrontendWSService.getPINSoftTokenRequest request) {
            return base.Channel.getPINSoftToken(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getPINSoftTokenResponse getPINSoftToken(TokenManager.EntityService.FrontendWSService.getPINSoftToken getPINSoftToken1) {
            TokenManager.EntityService.FrontendWSService.getPINSoftTokenRequest inValue = new TokenManager.EntityService.FrontendWSService.getPINSoftTokenRequest();
            inValue.getPINSoftToken = getPINSoftToken1;
            TokenManager.EntityService.FrontendWSService.getPINSoftTokenResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getPINSoftToken(inValue);
            return retVal.getPINSoftTokenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getRealTimeCertsResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getRealTimeCerts(TokenManager.EntityService.FrontendWSService.getRealTimeCertsRequest request) {
            return base.Channel.getRealTimeCerts(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getRealTimeCertsResponse getRealTimeCerts(TokenManager.EntityService.FrontendWSService.getRealTimeCerts getRealTimeCerts1) {
            TokenManager.EntityService.FrontendWSService.getRealTimeCertsRequest inValue = new TokenManager.EntityService.FrontendWSService.getRealTimeCertsRequest();
            inValue.getRealTimeCerts = getRealTimeCerts1;
            TokenManager.EntityService.FrontendWSService.getRealTimeCertsResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getRealTimeCerts(inValue);
            return retVal.getRealTimeCertsResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getRequestConfigResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getRequestConfig(TokenManager.EntityService.FrontendWSService.getRequestConfigRequest request) {
            return base.Channel.getRequestConfig(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getRequestConfigResponse getRequestConfig(TokenManager.EntityService.FrontendWSService.getRequestConfig getRequestConfig1) {
            TokenManager.EntityService.FrontendWSService.getRequestConfigRequest inValue = new TokenManager.EntityService.FrontendWSService.getRequestConfigRequest();
            inValue.getRequestConfig = getRequestConfig1;
            TokenManager.EntityService.FrontendWSService.getRequestConfigResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getRequestConfig(inValue);
            return retVal.getRequestConfigResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getRequestTypeResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getRequestType(TokenManager.EntityService.FrontendWSService.getRequestTypeRequest request) {
            return base.Channel.getRequestType(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getRequestTypeResponse getRequestType(TokenManager.EntityService.FrontendWSService.getRequestType getRequestType1) {
            TokenManager.EntityService.FrontendWSService.getRequestTypeRequest inValue = new TokenManager.EntityService.FrontendWSService.getRequestTypeRequest();
            inValue.getRequestType = getRequestType1;
            TokenManager.EntityService.FrontendWSService.getRequestTypeResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getRequestType(inValue);
            return retVal.getRequestTypeResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.getValidatyTimeByTM(TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMRequest request) {
            return base.Channel.getValidatyTimeByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMResponse getValidatyTimeByTM(TokenManager.EntityService.FrontendWSService.getValidatyTimeByTM getValidatyTimeByTM1) {
            TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMRequest();
            inValue.getValidatyTimeByTM = getValidatyTimeByTM1;
            TokenManager.EntityService.FrontendWSService.getValidatyTimeByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).getValidatyTimeByTM(inValue);
            return retVal.getValidatyTimeByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.newCertResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.newCert(TokenManager.EntityService.FrontendWSService.newCertRequest request) {
            return base.Channel.newCert(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.newCertResponse newCert(TokenManager.EntityService.FrontendWSService.newCert newCert1) {
            TokenManager.EntityService.FrontendWSService.newCertRequest inValue = new TokenManager.EntityService.FrontendWSService.newCertRequest();
            inValue.newCert = newCert1;
            TokenManager.EntityService.FrontendWSService.newCertResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).newCert(inValue);
            return retVal.newCertResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.newCertTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.newCertTM(TokenManager.EntityService.FrontendWSService.newCertTMRequest request) {
            return base.Channel.newCertTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.newCertTMResponse newCertTM(TokenManager.EntityService.FrontendWSService.newCertTM newCertTM1) {
            TokenManager.EntityService.FrontendWSService.newCertTMRequest inValue = new TokenManager.EntityService.FrontendWSService.newCertTMRequest();
            inValue.newCertTM = newCertTM1;
            TokenManager.EntityService.FrontendWSService.newCertTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).newCertTM(inValue);
            return retVal.newCertTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.payCardMobileResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.payCardMobile(TokenManager.EntityService.FrontendWSService.payCardMobileRequest request) {
            return base.Channel.payCardMobile(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.payCardMobileResponse payCardMobile(TokenManager.EntityService.FrontendWSService.payCardMobile payCardMobile1) {
            TokenManager.EntityService.FrontendWSService.payCardMobileRequest inValue = new TokenManager.EntityService.FrontendWSService.payCardMobileRequest();
            inValue.payCardMobile = payCardMobile1;
            TokenManager.EntityService.FrontendWSService.payCardMobileResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).payCardMobile(inValue);
            return retVal.payCardMobileResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.registerSoftTokenResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.registerSoftToken(TokenManager.EntityService.FrontendWSService.registerSoftTokenRequest request) {
            return base.Channel.registerSoftToken(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.registerSoftTokenResponse registerSoftToken(TokenManager.EntityService.FrontendWSService.registerSoftToken registerSoftToken1) {
            TokenManager.EntityService.FrontendWSService.registerSoftTokenRequest inValue = new TokenManager.EntityService.FrontendWSService.registerSoftTokenRequest();
            inValue.registerSoftToken = registerSoftToken1;
            TokenManager.EntityService.FrontendWSService.registerSoftTokenResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).registerSoftToken(inValue);
            return retVal.registerSoftTokenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.renewCertResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.renewCert(TokenManager.EntityService.FrontendWSService.renewCertRequest request) {
            return base.Channel.renewCert(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.renewCertResponse renewCert(TokenManager.EntityService.FrontendWSService.renewCert renewCert1) {
            TokenManager.EntityService.FrontendWSService.renewCertRequest inValue = new TokenManager.EntityService.FrontendWSService.renewCertRequest();
            inValue.renewCert = renewCert1;
            TokenManager.EntityService.FrontendWSService.renewCertResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).renewCert(inValue);
            return retVal.renewCertResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.renewCertTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.renewCertTM(TokenManager.EntityService.FrontendWSService.renewCertTMRequest request) {
            return base.Channel.renewCertTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.renewCertTMResponse renewCertTM(TokenManager.EntityService.FrontendWSService.renewCertTM renewCertTM1) {
            TokenManager.EntityService.FrontendWSService.renewCertTMRequest inValue = new TokenManager.EntityService.FrontendWSService.renewCertTMRequest();
            inValue.renewCertTM = renewCertTM1;
            TokenManager.EntityService.FrontendWSService.renewCertTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).renewCertTM(inValue);
            return retVal.renewCertTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.requestRenewByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.requestRenewByTM(TokenManager.EntityService.FrontendWSService.requestRenewByTMRequest request) {
            return base.Channel.requestRenewByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.requestRenewByTMResponse requestRenewByTM(TokenManager.EntityService.FrontendWSService.requestRenewByTM requestRenewByTM1) {
            TokenManager.EntityService.FrontendWSService.requestRenewByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.requestRenewByTMRequest();
            inValue.requestRenewByTM = requestRenewByTM1;
            TokenManager.EntityService.FrontendWSService.requestRenewByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).requestRenewByTM(inValue);
            return retVal.requestRenewByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.requestRenewFullByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.requestRenewFullByTM(TokenManager.EntityService.FrontendWSService.requestRenewFullByTMRequest request) {
            return base.Channel.requestRenewFullByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.requestRenewFullByTMResponse requestRenewFullByTM(TokenManager.EntityService.FrontendWSService.requestRenewFullByTM requestRenewFullByTM1) {
            TokenManager.EntityService.FrontendWSService.requestRenewFullByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.requestRenewFullByTMRequest();
            inValue.requestRenewFullByTM = requestRenewFullByTM1;
            TokenManager.EntityService.FrontendWSService.requestRenewFullByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).requestRenewFullByTM(inValue);
            return retVal.requestRenewFullByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.requestUnlockByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.requestUnlockByTM(TokenManager.EntityService.FrontendWSService.requestUnlockByTMRequest request) {
            return base.Channel.requestUnlockByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.requestUnlockByTMResponse requestUnlockByTM(TokenManager.EntityService.FrontendWSService.requestUnlockByTM requestUnlockByTM1) {
            TokenManager.EntityService.FrontendWSService.requestUnlockByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.requestUnlockByTMRequest();
            inValue.requestUnlockByTM = requestUnlockByTM1;
            TokenManager.EntityService.FrontendWSService.requestUnlockByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).requestUnlockByTM(inValue);
            return retVal.requestUnlockByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.resendActiveCodeResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.resendActiveCode(TokenManager.EntityService.FrontendWSService.resendActiveCodeRequest request) {
            return base.Channel.resendActiveCode(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.resendActiveCodeResponse resendActiveCode(TokenManager.EntityService.FrontendWSService.resendActiveCode resendActiveCode1) {
            TokenManager.EntityService.FrontendWSService.resendActiveCodeRequest inValue = new TokenManager.EntityService.FrontendWSService.resendActiveCodeRequest();
            inValue.resendActiveCode = resendActiveCode1;
            TokenManager.EntityService.FrontendWSService.resendActiveCodeResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).resendActiveCode(inValue);
            return retVal.resendActiveCodeResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.unlockByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.unlockByTM(TokenManager.EntityService.FrontendWSService.unlockByTMRequest request) {
            return base.Channel.unlockByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.unlockByTMResponse unlockByTM(TokenManager.EntityService.FrontendWSService.unlockByTM unlockByTM1) {
            TokenManager.EntityService.FrontendWSService.unlockByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.unlockByTMRequest();
            inValue.unlockByTM = unlockByTM1;
            TokenManager.EntityService.FrontendWSService.unlockByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).unlockByTM(inValue);
            return retVal.unlockByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.updateInfoByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.updateInfoByTM(TokenManager.EntityService.FrontendWSService.updateInfoByTMRequest request) {
            return base.Channel.updateInfoByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.updateInfoByTMResponse updateInfoByTM(TokenManager.EntityService.FrontendWSService.updateInfoByTM updateInfoByTM1) {
            TokenManager.EntityService.FrontendWSService.updateInfoByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.updateInfoByTMRequest();
            inValue.updateInfoByTM = updateInfoByTM1;
            TokenManager.EntityService.FrontendWSService.updateInfoByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).updateInfoByTM(inValue);
            return retVal.updateInfoByTMResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.updatePINSoftTokenResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.updatePINSoftToken(TokenManager.EntityService.FrontendWSService.updatePINSoftTokenRequest request) {
            return base.Channel.updatePINSoftToken(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.updatePINSoftTokenResponse updatePINSoftToken(TokenManager.EntityService.FrontendWSService.updatePINSoftToken updatePINSoftToken1) {
            TokenManager.EntityService.FrontendWSService.updatePINSoftTokenRequest inValue = new TokenManager.EntityService.FrontendWSService.updatePINSoftTokenRequest();
            inValue.updatePINSoftToken = updatePINSoftToken1;
            TokenManager.EntityService.FrontendWSService.updatePINSoftTokenResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).updatePINSoftToken(inValue);
            return retVal.updatePINSoftTokenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TokenManager.EntityService.FrontendWSService.updateUnlockByTMResponse1 TokenManager.EntityService.FrontendWSService.FrontendWS.updateUnlockByTM(TokenManager.EntityService.FrontendWSService.updateUnlockByTMRequest request) {
            return base.Channel.updateUnlockByTM(request);
        }
        
        public TokenManager.EntityService.FrontendWSService.updateUnlockByTMResponse updateUnlockByTM(TokenManager.EntityService.FrontendWSService.updateUnlockByTM updateUnlockByTM1) {
            TokenManager.EntityService.FrontendWSService.updateUnlockByTMRequest inValue = new TokenManager.EntityService.FrontendWSService.updateUnlockByTMRequest();
            inValue.updateUnlockByTM = updateUnlockByTM1;
            TokenManager.EntityService.FrontendWSService.updateUnlockByTMResponse1 retVal = ((TokenManager.EntityService.FrontendWSService.FrontendWS)(this)).updateUnlockByTM(inValue);
            return retVal.updateUnlockByTMResponse;
        }
    }
}
