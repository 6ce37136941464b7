using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BrileVo.Common.BrileVo.Proxy {

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="BrileVoSoap", Namespace="http://calsatro.co.il/")]
public partial class BrileVo : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback IsAliveOperationCompleted;
    
    private System.Threading.SendOrPostCallback webserviceOperationCompleted;
    
    private System.Threading.SendOrPostCallback booking_reportOperationCompleted;
    
    private System.Threading.SendOrPostCallback booking_report_newOperationCompleted;
    
    private System.Threading.SendOrPostCallback booking_report_oldOperationCompleted;

    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public BrileVo() {
        this.Url = global::BrileVo.Common.Properties.Settings.Default.BrileVo_Common_BrileVo_Proxy_BrileVo;
        if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
            this.UseDefaultCredentials = true;
            this.useDefaultCredentialsSetExplicitly = false;
        }
        else {
            this.useDefaultCredentialsSetExplicitly = true;
        }
    }

    public new string Url {
        get {
            return base.Url;
        }
        set {
            if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                        && (this.useDefaultCredentialsSetExplicitly == false)) 
                        && (this.IsLocalFileSystemWebService(value) == false))) {
                base.UseDefaultCredentials = false;
            }
            base.Url = value;
        }
    }
    
    public new bool UseDefaultCredentials {
        get {
            return base.UseDefaultCredentials;
        }
        set {
            base.UseDefaultCredentials = value;
            this.useDefaultCredentialsSetExplicitly = true;
        }
    }

    /// <remarks/>
    public event IsAliveCompletedEventHandler IsAliveCompleted;

    /// <remarks/>
    public event webserviceCompletedEventHandler webserviceCompleted;

    /// <remarks/>
    public event booking_reportCompletedEventHandler booking_reportCompleted;

    /// <remarks/>
    public event booking_report_newCompletedEventHandler booking_report_newCompleted;

    /// <remarks/>
    public event booking_report_oldCompletedEventHandler booking_report_oldCompleted;

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://calsatro.co.il/IsAlive", RequestNamespace="http://calsatro.co.il/", ResponseNamespace="http://calsatro.co.il/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public RetO IsAlive() {
        object[] results = this.Invoke("IsAlive", new object[0]);
        return ((RetO)(results[0]));
    }
    
    /// <remarks/>
    public void IsAliveAsync() {
        this.IsAliveAsync(null);
    }
    
    /// <remarks/>
    public void IsAliveAsync(object userState) {
        if ((this.IsAliveOperationCompleted == null)) {
            this.IsAliveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsAliveOperationCompleted);
        }
        this.InvokeAsync("IsAlive", new object[0], this.IsAliveOperationCompleted, userState);
    }
    
    private void OnIsAliveOperationCompleted(object arg) {
        if ((this.IsAliveCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.IsAliveCompleted(this, new IsAliveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://calsatro.co.il/webservice", RequestNamespace="http://calsatro.co.il/", ResponseNamespace="http://calsatro.co.il/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string webservice(object organization, object idntifier, string book_number, object attendant, object first_name, object last_name, object cellphone, object book_time, object booking_hours, object booking_amount, string type) {
        object[] results = this.Invoke("webservice", new object[] {
                    organization,
                    idntifier,
                    book_number,
                    attendant,
                    first_name,
                    last_name,
                    cellphone,
                    book_time,
                    booking_hours,
                    booking_amount,
                    type});
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void webserviceAsync(object organization, object idntifier, string book_number, object attendant, object first_name, object last_name, object cellphone, object book_time, object booking_hours, object booking_amount, string type) {
        this.webserviceAsync(organization, idntifier, book_number, attendant, first_name, last_name, cellphone, book_time, booking_hours, booking_amount, type, null);
    }
    
    /// <remarks/>
    public void webserviceAsync(object organization, object idntifier, string book_number, object attendant, object first_name, object last_name, object cellphone, object book_time, object booking_hours, object booking_amount, string type, object userState) {
        if ((this.webserviceOperationCompleted == null)) {
            this.webserviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnwebserviceOperationCompleted);
        }
        this.InvokeAsync("webservice", new object[] {
                    organization,
                    idntifier,
                    book_number,
                    attendant,
                    first_name,
                    last_name,
                    cellphone,
                    book_time,
                    booking_hours,
                    booking_amount,
                    type}, this.webserviceOperationCompleted, userState);
    }
    
    private void OnwebserviceOperationCompleted(object arg) {
        if ((this.webserviceCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.webserviceCompleted(this, new webserviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://calsatro.co.il/booking_report", RequestNamespace="http://calsatro.co.il/", ResponseNamespace="http://calsatro.co.il/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public BookingStatus[] booking_report(string organization) {
        object[] results = this.Invoke("booking_report", new object[] {
                    organization});
        return ((BookingStatus[])(results[0]));
    }
    
    /// <remarks/>
    public void booking_reportAsync(string organization) {
        this.booking_reportAsync(organization, null);
    }
    
    /// <remarks/>
    public void booking_reportAsync(string organization, object userState) {
        if ((this.booking_reportOperationCompleted == null)) {
            this.booking_reportOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbooking_reportOperationCompleted);
        }
        this.InvokeAsync("booking_report", new object[] {
                    organization}, this.booking_reportOperationCompleted, userState);
    }
    
    private void Onbooking_reportOperationCompleted(object arg) {
        if ((this.booking_reportCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.booking_reportCompleted(this, new booking_reportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://calsatro.co.il/booking_report_new", RequestNamespace="http://calsatro.co.il/", ResponseNamespace="http://calsatro.co.il/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public BookingStatusNew[] booking_report_new(string organization) {
        object[] results = this.Invoke("booking_report_new", new object[] {
                    organization});
        return ((BookingStatusNew[])(results[0]));
    }
    
    /// <remarks/>
    public void booking_report_newAsync(string organization) {
        this.booking_report_newAsync(organization, null);
    }
    
    /// <remarks/>
    public void booking_report_newAsync(string organization, object userState) {
        if ((this.booking_report_newOperationCompleted == null)) {
            this.booking_report_newOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbooking_report_newOperationCompleted);
        }
        this.InvokeAsync("booking_report_new", new object[] {
                    organization}, this.booking_report_newOperationCompleted, userState);
    }
    
    private void Onbooking_report_newOperationCompleted(object arg) {
        if ((this.booking_report_newCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.booking_report_newCompleted(this, new booking_report_newCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://calsatro.co.il/booking_report_old", RequestNamespace="http://calsatro.co.il/", ResponseNamespace="http://calsatro.co.il/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public BookingStatus[] booking_report_old(string organization, string time) {
        object[] results = this.Invoke("booking_report_old", new object[] {
                    organization,
                    time});
        return ((BookingStatus[])(results[0]));
    }
    
    /// <remarks/>
    public void booking_report_oldAsync(string organization, string time) {
        this.booking_report_oldAsync(organization, time, null);
    }
    
    /// <remarks/>
    public void booking_report_oldAsync(string organization, string time, object userState) {
        if ((this.booking_report_oldOperationCompleted == null)) {
            this.booking_report_oldOperationCompleted = new System.Threading.SendOrPostCallback(this.Onbooking_report_oldOperationCompleted);
        }
        this.InvokeAsync("booking_report_old", new object[] {
                    organization,
                    time}, this.booking_report_oldOperationCompleted, userState);
    }
    
    private void Onbooking_report_oldOperationCompleted(object arg) {
        if ((this.booking_report_oldCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.booking_report_oldCompleted(this, new booking_report_oldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
    
    private bool IsLocalFileSystemWebService(string url) {
        if (((url == null) 
                    || (url == string.Empty))) {
            return false;
        }
        System.Uri wsUri = new System.Uri(url);
        if (((wsUri.Port >= 1024) 
                    && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
            return true;
        }
        return false;
    }

}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://calsatro.co.il/")]
public partial class BookingStatus {
    
    private string book_numberField;
    
    private string statusField;
    
    /// <remarks/>
    public string book_number {
        get {
            return this.book_numberField;
        }
        set {
            this.book_numberField = value;
        }
    }
    
    /// <remarks/>
    public string status {
        get {
            return this.statusField;
        }
        set {
            this.statusField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://calsatro.co.il/")]
public partial class BookingStatusNew {
    
    private string book_numberField;
    
    private string statusField;
    
    /// <remarks/>
    public string book_number {
        get {
            return this.book_numberField;
        }
        set {
            this.book_numberField = value;
        }
    }
    
    /// <remarks/>
    public string status {
        get {
            return this.statusField;
        }
        set {
            this.statusField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
public delegate void IsAliveCompletedEventHandler(object sender, IsAliveCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class IsAliveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal IsAliveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public RetO Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((RetO)(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
public delegate void webserviceCompletedEventHandler(object sender, webserviceCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class webserviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal webserviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public string Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
public delegate void booking_reportCompletedEventHandler(object sender, booking_reportCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class booking_reportCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal booking_reportCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public BookingStatus[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((BookingStatus[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
public delegate void booking_report_newCompletedEventHandler(object sender, booking_report_newCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class booking_report_newCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal booking_report_newCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public BookingStatusNew[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((BookingStatusNew[])(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
public delegate void booking_report_oldCompletedEventHandler(object sender, booking_report_oldCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class booking_report_oldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal booking_report_oldCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public BookingStatus[] Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((BookingStatus[])(this.results[0]));
        }
    }
}
}
