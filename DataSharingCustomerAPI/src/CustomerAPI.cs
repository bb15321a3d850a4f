namespace DataSharingCustomerAPI {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CustomerAPISoap", Namespace="http://payroll.example/CustomerAPI")]
    public class CustomerAPI : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback IsKnownCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback LockCustomerOperationCompleted;
        
        private System.Threading.SendOrPostCallback IsCustomerLockedOperationCompleted;
        
        private System.Threading.SendOrPostCallback AuthenticateCustomerUrlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomerNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLastUploadStampOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLastUploadStampOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomerNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetCustomerNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSortedVariablesDescriptionsIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SortVariablesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSelectedVariablesDescriptionsIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEmployeesIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayChecksIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomerListsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeclareVariableDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVariableDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSelectedVariablesDescriptionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeclareEmployeeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEmployeeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetEmployeePictureOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeclarePayCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeletePayCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetOpenedPayChecksOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPayCheckExpertValuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPayCheckExpertValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayCheckValuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPayCheckValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreCustomerSmallDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreEmployeeSmallDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback StorePayCheckSmallDocumentOperationCompleted;
        
        private System.Threading.SendOrPostCallback LogConnectionOperationCompleted;
        
        public event IsKnownCustomerCompletedEventHandler IsKnownCustomerCompleted;
        
        public event LockCustomerCompletedEventHandler LockCustomerCompleted;
        
        public event IsCustomerLockedCompletedEventHandler IsCustomerLockedCompleted;
        
        public event AuthenticateCustomerUrlCompletedEventHandler AuthenticateCustomerUrlCompleted;
        
        public event GetCustomerNotificationCompletedEventHandler GetCustomerNotificationCompleted;
        
        public event SetLastUploadStampCompletedEventHandler SetLastUploadStampCompleted;
        
        public event GetLastUploadStampCompletedEventHandler GetLastUploadStampCompleted;
        
        public event GetCustomerNoteCompletedEventHandler GetCustomerNoteCompleted;
        
        public event SetCustomerNoteCompletedEventHandler SetCustomerNoteCompleted;
        
        public event GetSortedVariablesDescriptionsIDsCompletedEventHandler GetSortedVariablesDescriptionsIDsCompleted;
        
        public event SortVariablesCompletedEventHandler SortVariablesCompleted;
        
        public event GetSelectedVariablesDescriptionsIDsCompletedEventHandler GetSelectedVariablesDescriptionsIDsCompleted;
        
        public event GetEmployeesIDsCompletedEventHandler GetEmployeesIDsCompleted;
        
        public event GetPayChecksIDsCompletedEventHandler GetPayChecksIDsCompleted;
        
        public event GetCustomerListsCompletedEventHandler GetCustomerListsCompleted;
        
        public event DeclareVariableDescriptionCompletedEventHandler DeclareVariableDescriptionCompleted;
        
        public event GetVariableDescriptionCompletedEventHandler GetVariableDescriptionCompleted;
        
        public event SetSelectedVariablesDescriptionsCompletedEventHandler SetSelectedVariablesDescriptionsCompleted;
        
        public event DeclareEmployeeCompletedEventHandler DeclareEmployeeCompleted;
        
        public event GetEmployeeCompletedEventHandler GetEmployeeCompleted;
        
        public event SetEmployeePictureCompletedEventHandler SetEmployeePictureCompleted;
        
        public event DeclarePayCheckCompletedEventHandler DeclarePayCheckCompleted;
        
        public event GetPayCheckCompletedEventHandler GetPayCheckCompleted;
        
        public event DeletePayCheckCompletedEventHandler DeletePayCheckCompleted;
        
        public event SetOpenedPayChecksCompletedEventHandler SetOpenedPayChecksCompleted;
        
        public event SetPayCheckExpertValuesCompletedEventHandler SetPayCheckExpertValuesCompleted;
        
        public event SetPayCheckExpertValueCompletedEventHandler SetPayCheckExpertValueCompleted;
        
        public event GetPayCheckValuesCompletedEventHandler GetPayCheckValuesCompleted;
        
        public event GetPayCheckValueCompletedEventHandler GetPayCheckValueCompleted;
        
        public event StoreCustomerSmallDocumentCompletedEventHandler StoreCustomerSmallDocumentCompleted;
        
        public event StoreEmployeeSmallDocumentCompletedEventHandler StoreEmployeeSmallDocumentCompleted;
        
        public event StorePayCheckSmallDocumentCompletedEventHandler StorePayCheckSmallDocumentCompleted;
        
        public event LogConnectionCompletedEventHandler LogConnectionCompleted;
        
        public CustomerAPI() {
            this.Url = "https://payroll.example/WS/Secured/CustomerAPI.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/IsKnownCustomer", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsKnownCustomer(System.Guid customer) {
            object[] results = this.Invoke("IsKnownCustomer", new object[] {
                        customer});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsKnownCustomer(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsKnownCustomer", new object[] {
                        customer}, callback, asyncState);
        }
        
        public bool EndIsKnownCustomer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void IsKnownCustomerAsync(System.Guid customer, object userState) {
            if ((this.IsKnownCustomerOperationCompleted == null)) {
                this.IsKnownCustomerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsKnownCustomerOperationCompleted);
            }
            this.InvokeAsync("IsKnownCustomer", new object[] {
                        customer}, this.IsKnownCustomerOperationCompleted, userState);
        }
        
        public void IsKnownCustomerAsync(System.Guid customer) {
            this.IsKnownCustomerAsync(customer, null);
        }
        
        private void OnIsKnownCustomerOperationCompleted(object arg) {
            if ((this.IsKnownCustomerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsKnownCustomerCompleted(this, new IsKnownCustomerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/LockCustomer", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LockCustomer(System.Guid customer, bool lck) {
            this.Invoke("LockCustomer", new object[] {
                        customer,
                        lck});
        }
        
        public System.IAsyncResult BeginLockCustomer(System.Guid customer, bool lck, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LockCustomer", new object[] {
                        customer,
                        lck}, callback, asyncState);
        }
        
        public void EndLockCustomer(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void LockCustomerAsync(System.Guid customer, bool lck, object userState) {
            if ((this.LockCustomerOperationCompleted == null)) {
                this.LockCustomerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLockCustomerOperationCompleted);
            }
            this.InvokeAsync("LockCustomer", new object[] {
                        customer,
                        lck}, this.LockCustomerOperationCompleted, userState);
        }
        
        public void LockCustomerAsync(System.Guid customer, bool lck) {
            this.LockCustomerAsync(customer, lck, null);
        }
        
        private void OnLockCustomerOperationCompleted(object arg) {
            if ((this.LockCustomerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LockCustomerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/IsCustomerLocked", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsCustomerLocked(System.Guid customer) {
            object[] results = this.Invoke("IsCustomerLocked", new object[] {
                        customer});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsCustomerLocked(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsCustomerLocked", new object[] {
                        customer}, callback, asyncState);
        }
        
        public bool EndIsCustomerLocked(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void IsCustomerLockedAsync(System.Guid customer, object userState) {
            if ((this.IsCustomerLockedOperationCompleted == null)) {
                this.IsCustomerLockedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsCustomerLockedOperationCompleted);
            }
            this.InvokeAsync("IsCustomerLocked", new object[] {
                        customer}, this.IsCustomerLockedOperationCompleted, userState);
        }
        
        public void IsCustomerLockedAsync(System.Guid customer) {
            this.IsCustomerLockedAsync(customer, null);
        }
        
        private void OnIsCustomerLockedOperationCompleted(object arg) {
            if ((this.IsCustomerLockedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.IsCustomerLockedCompleted(this, new IsCustomerLockedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/AuthenticateCustomerUrl", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AuthenticateCustomerUrl(string url, System.Guid customer) {
            object[] results = this.Invoke("AuthenticateCustomerUrl", new object[] {
                        url,
                        customer});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAuthenticateCustomerUrl(string url, System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AuthenticateCustomerUrl", new object[] {
                        url,
                        customer}, callback, asyncState);
        }
        
        public string EndAuthenticateCustomerUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void AuthenticateCustomerUrlAsync(string url, System.Guid customer, object userState) {
            if ((this.AuthenticateCustomerUrlOperationCompleted == null)) {
                this.AuthenticateCustomerUrlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthenticateCustomerUrlOperationCompleted);
            }
            this.InvokeAsync("AuthenticateCustomerUrl", new object[] {
                        url,
                        customer}, this.AuthenticateCustomerUrlOperationCompleted, userState);
        }
        
        public void AuthenticateCustomerUrlAsync(string url, System.Guid customer) {
            this.AuthenticateCustomerUrlAsync(url, customer, null);
        }
        
        private void OnAuthenticateCustomerUrlOperationCompleted(object arg) {
            if ((this.AuthenticateCustomerUrlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthenticateCustomerUrlCompleted(this, new AuthenticateCustomerUrlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetCustomerNotification", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CustomerNotification GetCustomerNotification(System.Guid customer, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> before) {
            object[] results = this.Invoke("GetCustomerNotification", new object[] {
                        customer,
                        before});
            return ((CustomerNotification)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCustomerNotification(System.Guid customer, System.Nullable<System.DateTime> before, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomerNotification", new object[] {
                        customer,
                        before}, callback, asyncState);
        }
        
        public CustomerNotification EndGetCustomerNotification(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CustomerNotification)(results[0]));
        }
        
        public void GetCustomerNotificationAsync(System.Guid customer, System.Nullable<System.DateTime> before, object userState) {
            if ((this.GetCustomerNotificationOperationCompleted == null)) {
                this.GetCustomerNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomerNotificationOperationCompleted);
            }
            this.InvokeAsync("GetCustomerNotification", new object[] {
                        customer,
                        before}, this.GetCustomerNotificationOperationCompleted, userState);
        }
        
        public void GetCustomerNotificationAsync(System.Guid customer, System.Nullable<System.DateTime> before) {
            this.GetCustomerNotificationAsync(customer, before, null);
        }
        
        private void OnGetCustomerNotificationOperationCompleted(object arg) {
            if ((this.GetCustomerNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCustomerNotificationCompleted(this, new GetCustomerNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetLastUploadStamp", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetLastUploadStamp(System.Guid customer, string stamp) {
            this.Invoke("SetLastUploadStamp", new object[] {
                        customer,
                        stamp});
        }
        
        public System.IAsyncResult BeginSetLastUploadStamp(System.Guid customer, string stamp, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetLastUploadStamp", new object[] {
                        customer,
                        stamp}, callback, asyncState);
        }
        
        public void EndSetLastUploadStamp(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetLastUploadStampAsync(System.Guid customer, string stamp, object userState) {
            if ((this.SetLastUploadStampOperationCompleted == null)) {
                this.SetLastUploadStampOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetLastUploadStampOperationCompleted);
            }
            this.InvokeAsync("SetLastUploadStamp", new object[] {
                        customer,
                        stamp}, this.SetLastUploadStampOperationCompleted, userState);
        }
        
        public void SetLastUploadStampAsync(System.Guid customer, string stamp) {
            this.SetLastUploadStampAsync(customer, stamp, null);
        }
        
        private void OnSetLastUploadStampOperationCompleted(object arg) {
            if ((this.SetLastUploadStampCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetLastUploadStampCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetLastUploadStamp", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastUploadStamp(System.Guid customer) {
            object[] results = this.Invoke("GetLastUploadStamp", new object[] {
                        customer});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLastUploadStamp(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLastUploadStamp", new object[] {
                        customer}, callback, asyncState);
        }
        
        public string EndGetLastUploadStamp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetLastUploadStampAsync(System.Guid customer, object userState) {
            if ((this.GetLastUploadStampOperationCompleted == null)) {
                this.GetLastUploadStampOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLastUploadStampOperationCompleted);
            }
            this.InvokeAsync("GetLastUploadStamp", new object[] {
                        customer}, this.GetLastUploadStampOperationCompleted, userState);
        }
        
        public void GetLastUploadStampAsync(System.Guid customer) {
            this.GetLastUploadStampAsync(customer, null);
        }
        
        private void OnGetLastUploadStampOperationCompleted(object arg) {
            if ((this.GetLastUploadStampCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLastUploadStampCompleted(this, new GetLastUploadStampCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetCustomerNote", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCustomerNote(System.Guid customer) {
            object[] results = this.Invoke("GetCustomerNote", new object[] {
                        customer});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCustomerNote(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomerNote", new object[] {
                        customer}, callback, asyncState);
        }
        
        public string EndGetCustomerNote(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void GetCustomerNoteAsync(System.Guid customer, object userState) {
            if ((this.GetCustomerNoteOperationCompleted == null)) {
                this.GetCustomerNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomerNoteOperationCompleted);
            }
            this.InvokeAsync("GetCustomerNote", new object[] {
                        customer}, this.GetCustomerNoteOperationCompleted, userState);
        }
        
        public void GetCustomerNoteAsync(System.Guid customer) {
            this.GetCustomerNoteAsync(customer, null);
        }
        
        private void OnGetCustomerNoteOperationCompleted(object arg) {
            if ((this.GetCustomerNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCustomerNoteCompleted(this, new GetCustomerNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetCustomerNote", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCustomerNote(System.Guid customer, string note) {
            this.Invoke("SetCustomerNote", new object[] {
                        customer,
                        note});
        }
        
        public System.IAsyncResult BeginSetCustomerNote(System.Guid customer, string note, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetCustomerNote", new object[] {
                        customer,
                        note}, callback, asyncState);
        }
        
        public void EndSetCustomerNote(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetCustomerNoteAsync(System.Guid customer, string note, object userState) {
            if ((this.SetCustomerNoteOperationCompleted == null)) {
                this.SetCustomerNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetCustomerNoteOperationCompleted);
            }
            this.InvokeAsync("SetCustomerNote", new object[] {
                        customer,
                        note}, this.SetCustomerNoteOperationCompleted, userState);
        }
        
        public void SetCustomerNoteAsync(System.Guid customer, string note) {
            this.SetCustomerNoteAsync(customer, note, null);
        }
        
        private void OnSetCustomerNoteOperationCompleted(object arg) {
            if ((this.SetCustomerNoteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetCustomerNoteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetSortedVariablesDescriptionsIDs", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid[] GetSortedVariablesDescriptionsIDs(System.Guid customer) {
            object[] results = this.Invoke("GetSortedVariablesDescriptionsIDs", new object[] {
                        customer});
            return ((System.Guid[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSortedVariablesDescriptionsIDs(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSortedVariablesDescriptionsIDs", new object[] {
                        customer}, callback, asyncState);
        }
        
        public System.Guid[] EndGetSortedVariablesDescriptionsIDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid[])(results[0]));
        }
        
        public void GetSortedVariablesDescriptionsIDsAsync(System.Guid customer, object userState) {
            if ((this.GetSortedVariablesDescriptionsIDsOperationCompleted == null)) {
                this.GetSortedVariablesDescriptionsIDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSortedVariablesDescriptionsIDsOperationCompleted);
            }
            this.InvokeAsync("GetSortedVariablesDescriptionsIDs", new object[] {
                        customer}, this.GetSortedVariablesDescriptionsIDsOperationCompleted, userState);
        }
        
        public void GetSortedVariablesDescriptionsIDsAsync(System.Guid customer) {
            this.GetSortedVariablesDescriptionsIDsAsync(customer, null);
        }
        
        private void OnGetSortedVariablesDescriptionsIDsOperationCompleted(object arg) {
            if ((this.GetSortedVariablesDescriptionsIDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSortedVariablesDescriptionsIDsCompleted(this, new GetSortedVariablesDescriptionsIDsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SortVariables", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SortVariables(System.Guid customer, System.Guid[] variables) {
            this.Invoke("SortVariables", new object[] {
                        customer,
                        variables});
        }
        
        public System.IAsyncResult BeginSortVariables(System.Guid customer, System.Guid[] variables, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SortVariables", new object[] {
                        customer,
                        variables}, callback, asyncState);
        }
        
        public void EndSortVariables(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SortVariablesAsync(System.Guid customer, System.Guid[] variables, object userState) {
            if ((this.SortVariablesOperationCompleted == null)) {
                this.SortVariablesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSortVariablesOperationCompleted);
            }
            this.InvokeAsync("SortVariables", new object[] {
                        customer,
                        variables}, this.SortVariablesOperationCompleted, userState);
        }
        
        public void SortVariablesAsync(System.Guid customer, System.Guid[] variables) {
            this.SortVariablesAsync(customer, variables, null);
        }
        
        private void OnSortVariablesOperationCompleted(object arg) {
            if ((this.SortVariablesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SortVariablesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetSelectedVariablesDescriptionsIDs", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid[] GetSelectedVariablesDescriptionsIDs(System.Guid customer) {
            object[] results = this.Invoke("GetSelectedVariablesDescriptionsIDs", new object[] {
                        customer});
            return ((System.Guid[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetSelectedVariablesDescriptionsIDs(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSelectedVariablesDescriptionsIDs", new object[] {
                        customer}, callback, asyncState);
        }
        
        public System.Guid[] EndGetSelectedVariablesDescriptionsIDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid[])(results[0]));
        }
        
        public void GetSelectedVariablesDescriptionsIDsAsync(System.Guid customer, object userState) {
            if ((this.GetSelectedVariablesDescriptionsIDsOperationCompleted == null)) {
                this.GetSelectedVariablesDescriptionsIDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSelectedVariablesDescriptionsIDsOperationCompleted);
            }
            this.InvokeAsync("GetSelectedVariablesDescriptionsIDs", new object[] {
                        customer}, this.GetSelectedVariablesDescriptionsIDsOperationCompleted, userState);
        }
        
        public void GetSelectedVariablesDescriptionsIDsAsync(System.Guid customer) {
            this.GetSelectedVariablesDescriptionsIDsAsync(customer, null);
        }
        
        private void OnGetSelectedVariablesDescriptionsIDsOperationCompleted(object arg) {
            if ((this.GetSelectedVariablesDescriptionsIDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSelectedVariablesDescriptionsIDsCompleted(this, new GetSelectedVariablesDescriptionsIDsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetEmployeesIDs", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid[] GetEmployeesIDs(System.Guid customer) {
            object[] results = this.Invoke("GetEmployeesIDs", new object[] {
                        customer});
            return ((System.Guid[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetEmployeesIDs(System.Guid customer, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEmployeesIDs", new object[] {
                        customer}, callback, asyncState);
        }
        
        public System.Guid[] EndGetEmployeesIDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid[])(results[0]));
        }
        
        public void GetEmployeesIDsAsync(System.Guid customer, object userState) {
            if ((this.GetEmployeesIDsOperationCompleted == null)) {
                this.GetEmployeesIDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEmployeesIDsOperationCompleted);
            }
            this.InvokeAsync("GetEmployeesIDs", new object[] {
                        customer}, this.GetEmployeesIDsOperationCompleted, userState);
        }
        
        public void GetEmployeesIDsAsync(System.Guid customer) {
            this.GetEmployeesIDsAsync(customer, null);
        }
        
        private void OnGetEmployeesIDsOperationCompleted(object arg) {
            if ((this.GetEmployeesIDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEmployeesIDsCompleted(this, new GetEmployeesIDsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetPayChecksIDs", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid[] GetPayChecksIDs(System.Guid customer, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> since) {
            object[] results = this.Invoke("GetPayChecksIDs", new object[] {
                        customer,
                        since});
            return ((System.Guid[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetPayChecksIDs(System.Guid customer, System.Nullable<System.DateTime> since, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPayChecksIDs", new object[] {
                        customer,
                        since}, callback, asyncState);
        }
        
        public System.Guid[] EndGetPayChecksIDs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid[])(results[0]));
        }
        
        public void GetPayChecksIDsAsync(System.Guid customer, System.Nullable<System.DateTime> since, object userState) {
            if ((this.GetPayChecksIDsOperationCompleted == null)) {
                this.GetPayChecksIDsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPayChecksIDsOperationCompleted);
            }
            this.InvokeAsync("GetPayChecksIDs", new object[] {
                        customer,
                        since}, this.GetPayChecksIDsOperationCompleted, userState);
        }
        
        public void GetPayChecksIDsAsync(System.Guid customer, System.Nullable<System.DateTime> since) {
            this.GetPayChecksIDsAsync(customer, since, null);
        }
        
        private void OnGetPayChecksIDsOperationCompleted(object arg) {
            if ((this.GetPayChecksIDsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPayChecksIDsCompleted(this, new GetPayChecksIDsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetCustomerLists", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CustomerLists GetCustomerLists(System.Guid customer, SelectList flags, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> since) {
            object[] results = this.Invoke("GetCustomerLists", new object[] {
                        customer,
                        flags,
                        since});
            return ((CustomerLists)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCustomerLists(System.Guid customer, SelectList flags, System.Nullable<System.DateTime> since, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomerLists", new object[] {
                        customer,
                        flags,
                        since}, callback, asyncState);
        }
        
        public CustomerLists EndGetCustomerLists(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CustomerLists)(results[0]));
        }
        
        public void GetCustomerListsAsync(System.Guid customer, SelectList flags, System.Nullable<System.DateTime> since, object userState) {
            if ((this.GetCustomerListsOperationCompleted == null)) {
                this.GetCustomerListsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomerListsOperationCompleted);
            }
            this.InvokeAsync("GetCustomerLists", new object[] {
                        customer,
                        flags,
                        since}, this.GetCustomerListsOperationCompleted, userState);
        }
        
        public void GetCustomerListsAsync(System.Guid customer, SelectList flags, System.Nullable<System.DateTime> since) {
            this.GetCustomerListsAsync(customer, flags, since, null);
        }
        
        private void OnGetCustomerListsOperationCompleted(object arg) {
            if ((this.GetCustomerListsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCustomerListsCompleted(this, new GetCustomerListsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/DeclareVariableDescription", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeclareVariableDescription(System.Guid customer, VariableDescriptionData variable) {
            this.Invoke("DeclareVariableDescription", new object[] {
                        customer,
                        variable});
        }
        
        public System.IAsyncResult BeginDeclareVariableDescription(System.Guid customer, VariableDescriptionData variable, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeclareVariableDescription", new object[] {
                        customer,
                        variable}, callback, asyncState);
        }
        
        public void EndDeclareVariableDescription(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void DeclareVariableDescriptionAsync(System.Guid customer, VariableDescriptionData variable, object userState) {
            if ((this.DeclareVariableDescriptionOperationCompleted == null)) {
                this.DeclareVariableDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeclareVariableDescriptionOperationCompleted);
            }
            this.InvokeAsync("DeclareVariableDescription", new object[] {
                        customer,
                        variable}, this.DeclareVariableDescriptionOperationCompleted, userState);
        }
        
        public void DeclareVariableDescriptionAsync(System.Guid customer, VariableDescriptionData variable) {
            this.DeclareVariableDescriptionAsync(customer, variable, null);
        }
        
        private void OnDeclareVariableDescriptionOperationCompleted(object arg) {
            if ((this.DeclareVariableDescriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeclareVariableDescriptionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetVariableDescription", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public VariableDescriptionData GetVariableDescription(System.Guid customer, System.Guid variable) {
            object[] results = this.Invoke("GetVariableDescription", new object[] {
                        customer,
                        variable});
            return ((VariableDescriptionData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetVariableDescription(System.Guid customer, System.Guid variable, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetVariableDescription", new object[] {
                        customer,
                        variable}, callback, asyncState);
        }
        
        public VariableDescriptionData EndGetVariableDescription(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((VariableDescriptionData)(results[0]));
        }
        
        public void GetVariableDescriptionAsync(System.Guid customer, System.Guid variable, object userState) {
            if ((this.GetVariableDescriptionOperationCompleted == null)) {
                this.GetVariableDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVariableDescriptionOperationCompleted);
            }
            this.InvokeAsync("GetVariableDescription", new object[] {
                        customer,
                        variable}, this.GetVariableDescriptionOperationCompleted, userState);
        }
        
        public void GetVariableDescriptionAsync(System.Guid customer, System.Guid variable) {
            this.GetVariableDescriptionAsync(customer, variable, null);
        }
        
        private void OnGetVariableDescriptionOperationCompleted(object arg) {
            if ((this.GetVariableDescriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVariableDescriptionCompleted(this, new GetVariableDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetSelectedVariablesDescriptions", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetSelectedVariablesDescriptions(System.Guid customer, System.Guid[] variables) {
            this.Invoke("SetSelectedVariablesDescriptions", new object[] {
                        customer,
                        variables});
        }
        
        public System.IAsyncResult BeginSetSelectedVariablesDescriptions(System.Guid customer, System.Guid[] variables, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetSelectedVariablesDescriptions", new object[] {
                        customer,
                        variables}, callback, asyncState);
        }
        
        public void EndSetSelectedVariablesDescriptions(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetSelectedVariablesDescriptionsAsync(System.Guid customer, System.Guid[] variables, object userState) {
            if ((this.SetSelectedVariablesDescriptionsOperationCompleted == null)) {
                this.SetSelectedVariablesDescriptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSelectedVariablesDescriptionsOperationCompleted);
            }
            this.InvokeAsync("SetSelectedVariablesDescriptions", new object[] {
                        customer,
                        variables}, this.SetSelectedVariablesDescriptionsOperationCompleted, userState);
        }
        
        public void SetSelectedVariablesDescriptionsAsync(System.Guid customer, System.Guid[] variables) {
            this.SetSelectedVariablesDescriptionsAsync(customer, variables, null);
        }
        
        private void OnSetSelectedVariablesDescriptionsOperationCompleted(object arg) {
            if ((this.SetSelectedVariablesDescriptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSelectedVariablesDescriptionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/DeclareEmployee", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeclareEmployee(System.Guid customer, EmployeeData employee) {
            this.Invoke("DeclareEmployee", new object[] {
                        customer,
                        employee});
        }
        
        public System.IAsyncResult BeginDeclareEmployee(System.Guid customer, EmployeeData employee, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeclareEmployee", new object[] {
                        customer,
                        employee}, callback, asyncState);
        }
        
        public void EndDeclareEmployee(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void DeclareEmployeeAsync(System.Guid customer, EmployeeData employee, object userState) {
            if ((this.DeclareEmployeeOperationCompleted == null)) {
                this.DeclareEmployeeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeclareEmployeeOperationCompleted);
            }
            this.InvokeAsync("DeclareEmployee", new object[] {
                        customer,
                        employee}, this.DeclareEmployeeOperationCompleted, userState);
        }
        
        public void DeclareEmployeeAsync(System.Guid customer, EmployeeData employee) {
            this.DeclareEmployeeAsync(customer, employee, null);
        }
        
        private void OnDeclareEmployeeOperationCompleted(object arg) {
            if ((this.DeclareEmployeeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeclareEmployeeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetEmployee", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EmployeeData GetEmployee(System.Guid customer, System.Guid employee) {
            object[] results = this.Invoke("GetEmployee", new object[] {
                        customer,
                        employee});
            return ((EmployeeData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetEmployee(System.Guid customer, System.Guid employee, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetEmployee", new object[] {
                        customer,
                        employee}, callback, asyncState);
        }
        
        public EmployeeData EndGetEmployee(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EmployeeData)(results[0]));
        }
        
        public void GetEmployeeAsync(System.Guid customer, System.Guid employee, object userState) {
            if ((this.GetEmployeeOperationCompleted == null)) {
                this.GetEmployeeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEmployeeOperationCompleted);
            }
            this.InvokeAsync("GetEmployee", new object[] {
                        customer,
                        employee}, this.GetEmployeeOperationCompleted, userState);
        }
        
        public void GetEmployeeAsync(System.Guid customer, System.Guid employee) {
            this.GetEmployeeAsync(customer, employee, null);
        }
        
        private void OnGetEmployeeOperationCompleted(object arg) {
            if ((this.GetEmployeeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEmployeeCompleted(this, new GetEmployeeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetEmployeePicture", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetEmployeePicture(System.Guid customer, System.Guid employee, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data) {
            this.Invoke("SetEmployeePicture", new object[] {
                        customer,
                        employee,
                        data});
        }
        
        public System.IAsyncResult BeginSetEmployeePicture(System.Guid customer, System.Guid employee, byte[] data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetEmployeePicture", new object[] {
                        customer,
                        employee,
                        data}, callback, asyncState);
        }
        
        public void EndSetEmployeePicture(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetEmployeePictureAsync(System.Guid customer, System.Guid employee, byte[] data, object userState) {
            if ((this.SetEmployeePictureOperationCompleted == null)) {
                this.SetEmployeePictureOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetEmployeePictureOperationCompleted);
            }
            this.InvokeAsync("SetEmployeePicture", new object[] {
                        customer,
                        employee,
                        data}, this.SetEmployeePictureOperationCompleted, userState);
        }
        
        public void SetEmployeePictureAsync(System.Guid customer, System.Guid employee, byte[] data) {
            this.SetEmployeePictureAsync(customer, employee, data, null);
        }
        
        private void OnSetEmployeePictureOperationCompleted(object arg) {
            if ((this.SetEmployeePictureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetEmployeePictureCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/DeclarePayCheck", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeclarePayCheck(System.Guid customer, PayCheckData paySlip) {
            this.Invoke("DeclarePayCheck", new object[] {
                        customer,
                        paySlip});
        }
        
        public System.IAsyncResult BeginDeclarePayCheck(System.Guid customer, PayCheckData paySlip, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeclarePayCheck", new object[] {
                        customer,
                        paySlip}, callback, asyncState);
        }
        
        public void EndDeclarePayCheck(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void DeclarePayCheckAsync(System.Guid customer, PayCheckData paySlip, object userState) {
            if ((this.DeclarePayCheckOperationCompleted == null)) {
                this.DeclarePayCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeclarePayCheckOperationCompleted);
            }
            this.InvokeAsync("DeclarePayCheck", new object[] {
                        customer,
                        paySlip}, this.DeclarePayCheckOperationCompleted, userState);
        }
        
        public void DeclarePayCheckAsync(System.Guid customer, PayCheckData paySlip) {
            this.DeclarePayCheckAsync(customer, paySlip, null);
        }
        
        private void OnDeclarePayCheckOperationCompleted(object arg) {
            if ((this.DeclarePayCheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeclarePayCheckCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetPayCheck", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PayCheckData GetPayCheck(System.Guid customer, System.Guid paySlip) {
            object[] results = this.Invoke("GetPayCheck", new object[] {
                        customer,
                        paySlip});
            return ((PayCheckData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPayCheck(System.Guid customer, System.Guid paySlip, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPayCheck", new object[] {
                        customer,
                        paySlip}, callback, asyncState);
        }
        
        public PayCheckData EndGetPayCheck(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PayCheckData)(results[0]));
        }
        
        public void GetPayCheckAsync(System.Guid customer, System.Guid paySlip, object userState) {
            if ((this.GetPayCheckOperationCompleted == null)) {
                this.GetPayCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPayCheckOperationCompleted);
            }
            this.InvokeAsync("GetPayCheck", new object[] {
                        customer,
                        paySlip}, this.GetPayCheckOperationCompleted, userState);
        }
        
        public void GetPayCheckAsync(System.Guid customer, System.Guid paySlip) {
            this.GetPayCheckAsync(customer, paySlip, null);
        }
        
        private void OnGetPayCheckOperationCompleted(object arg) {
            if ((this.GetPayCheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPayCheckCompleted(this, new GetPayCheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/DeletePayCheck", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeletePayCheck(System.Guid customer, System.Guid paySlip) {
            this.Invoke("DeletePayCheck", new object[] {
                        customer,
                        paySlip});
        }
        
        public System.IAsyncResult BeginDeletePayCheck(System.Guid customer, System.Guid paySlip, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeletePayCheck", new object[] {
                        customer,
                        paySlip}, callback, asyncState);
        }
        
        public void EndDeletePayCheck(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void DeletePayCheckAsync(System.Guid customer, System.Guid paySlip, object userState) {
            if ((this.DeletePayCheckOperationCompleted == null)) {
                this.DeletePayCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeletePayCheckOperationCompleted);
            }
            this.InvokeAsync("DeletePayCheck", new object[] {
                        customer,
                        paySlip}, this.DeletePayCheckOperationCompleted, userState);
        }
        
        public void DeletePayCheckAsync(System.Guid customer, System.Guid paySlip) {
            this.DeletePayCheckAsync(customer, paySlip, null);
        }
        
        private void OnDeletePayCheckOperationCompleted(object arg) {
            if ((this.DeletePayCheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeletePayCheckCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetOpenedPayChecks", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetOpenedPayChecks(System.Guid customer, System.Guid[] paySlips) {
            this.Invoke("SetOpenedPayChecks", new object[] {
                        customer,
                        paySlips});
        }
        
        public System.IAsyncResult BeginSetOpenedPayChecks(System.Guid customer, System.Guid[] paySlips, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetOpenedPayChecks", new object[] {
                        customer,
                        paySlips}, callback, asyncState);
        }
        
        public void EndSetOpenedPayChecks(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetOpenedPayChecksAsync(System.Guid customer, System.Guid[] paySlips, object userState) {
            if ((this.SetOpenedPayChecksOperationCompleted == null)) {
                this.SetOpenedPayChecksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetOpenedPayChecksOperationCompleted);
            }
            this.InvokeAsync("SetOpenedPayChecks", new object[] {
                        customer,
                        paySlips}, this.SetOpenedPayChecksOperationCompleted, userState);
        }
        
        public void SetOpenedPayChecksAsync(System.Guid customer, System.Guid[] paySlips) {
            this.SetOpenedPayChecksAsync(customer, paySlips, null);
        }
        
        private void OnSetOpenedPayChecksOperationCompleted(object arg) {
            if ((this.SetOpenedPayChecksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetOpenedPayChecksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetPayCheckExpertValues", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPayCheckExpertValues(System.Guid customer, System.Guid paySlip, PayCheckVariableValueData[] values) {
            this.Invoke("SetPayCheckExpertValues", new object[] {
                        customer,
                        paySlip,
                        values});
        }
        
        public System.IAsyncResult BeginSetPayCheckExpertValues(System.Guid customer, System.Guid paySlip, PayCheckVariableValueData[] values, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPayCheckExpertValues", new object[] {
                        customer,
                        paySlip,
                        values}, callback, asyncState);
        }
        
        public void EndSetPayCheckExpertValues(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetPayCheckExpertValuesAsync(System.Guid customer, System.Guid paySlip, PayCheckVariableValueData[] values, object userState) {
            if ((this.SetPayCheckExpertValuesOperationCompleted == null)) {
                this.SetPayCheckExpertValuesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPayCheckExpertValuesOperationCompleted);
            }
            this.InvokeAsync("SetPayCheckExpertValues", new object[] {
                        customer,
                        paySlip,
                        values}, this.SetPayCheckExpertValuesOperationCompleted, userState);
        }
        
        public void SetPayCheckExpertValuesAsync(System.Guid customer, System.Guid paySlip, PayCheckVariableValueData[] values) {
            this.SetPayCheckExpertValuesAsync(customer, paySlip, values, null);
        }
        
        private void OnSetPayCheckExpertValuesOperationCompleted(object arg) {
            if ((this.SetPayCheckExpertValuesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetPayCheckExpertValuesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/SetPayCheckExpertValue", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetPayCheckExpertValue(System.Guid customer, System.Guid paySlip, System.Guid variable, decimal value) {
            this.Invoke("SetPayCheckExpertValue", new object[] {
                        customer,
                        paySlip,
                        variable,
                        value});
        }
        
        public System.IAsyncResult BeginSetPayCheckExpertValue(System.Guid customer, System.Guid paySlip, System.Guid variable, decimal value, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPayCheckExpertValue", new object[] {
                        customer,
                        paySlip,
                        variable,
                        value}, callback, asyncState);
        }
        
        public void EndSetPayCheckExpertValue(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void SetPayCheckExpertValueAsync(System.Guid customer, System.Guid paySlip, System.Guid variable, decimal value, object userState) {
            if ((this.SetPayCheckExpertValueOperationCompleted == null)) {
                this.SetPayCheckExpertValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetPayCheckExpertValueOperationCompleted);
            }
            this.InvokeAsync("SetPayCheckExpertValue", new object[] {
                        customer,
                        paySlip,
                        variable,
                        value}, this.SetPayCheckExpertValueOperationCompleted, userState);
        }
        
        public void SetPayCheckExpertValueAsync(System.Guid customer, System.Guid paySlip, System.Guid variable, decimal value) {
            this.SetPayCheckExpertValueAsync(customer, paySlip, variable, value, null);
        }
        
        private void OnSetPayCheckExpertValueOperationCompleted(object arg) {
            if ((this.SetPayCheckExpertValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetPayCheckExpertValueCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetPayCheckValues", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetPayCheckValuesResult GetPayCheckValues(System.Guid customer, System.Guid paySlip) {
            object[] results = this.Invoke("GetPayCheckValues", new object[] {
                        customer,
                        paySlip});
            return ((GetPayCheckValuesResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPayCheckValues(System.Guid customer, System.Guid paySlip, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPayCheckValues", new object[] {
                        customer,
                        paySlip}, callback, asyncState);
        }
        
        public GetPayCheckValuesResult EndGetPayCheckValues(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetPayCheckValuesResult)(results[0]));
        }
        
        public void GetPayCheckValuesAsync(System.Guid customer, System.Guid paySlip, object userState) {
            if ((this.GetPayCheckValuesOperationCompleted == null)) {
                this.GetPayCheckValuesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPayCheckValuesOperationCompleted);
            }
            this.InvokeAsync("GetPayCheckValues", new object[] {
                        customer,
                        paySlip}, this.GetPayCheckValuesOperationCompleted, userState);
        }
        
        public void GetPayCheckValuesAsync(System.Guid customer, System.Guid paySlip) {
            this.GetPayCheckValuesAsync(customer, paySlip, null);
        }
        
        private void OnGetPayCheckValuesOperationCompleted(object arg) {
            if ((this.GetPayCheckValuesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPayCheckValuesCompleted(this, new GetPayCheckValuesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/GetPayCheckValue", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GetPayCheckValueResult GetPayCheckValue(System.Guid customer, System.Guid paySlip, System.Guid variable) {
            object[] results = this.Invoke("GetPayCheckValue", new object[] {
                        customer,
                        paySlip,
                        variable});
            return ((GetPayCheckValueResult)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPayCheckValue(System.Guid customer, System.Guid paySlip, System.Guid variable, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPayCheckValue", new object[] {
                        customer,
                        paySlip,
                        variable}, callback, asyncState);
        }
        
        public GetPayCheckValueResult EndGetPayCheckValue(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetPayCheckValueResult)(results[0]));
        }
        
        public void GetPayCheckValueAsync(System.Guid customer, System.Guid paySlip, System.Guid variable, object userState) {
            if ((this.GetPayCheckValueOperationCompleted == null)) {
                this.GetPayCheckValueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPayCheckValueOperationCompleted);
            }
            this.InvokeAsync("GetPayCheckValue", new object[] {
                        customer,
                        paySlip,
                        variable}, this.GetPayCheckValueOperationCompleted, userState);
        }
        
        public void GetPayCheckValueAsync(System.Guid customer, System.Guid paySlip, System.Guid variable) {
            this.GetPayCheckValueAsync(customer, paySlip, variable, null);
        }
        
        private void OnGetPayCheckValueOperationCompleted(object arg) {
            if ((this.GetPayCheckValueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPayCheckValueCompleted(this, new GetPayCheckValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/StoreCustomerSmallDocument", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StoreCustomerSmallDocument(System.Guid customer, string type, string filename, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, string description, string contentType, OverwriteRule rule) {
            this.Invoke("StoreCustomerSmallDocument", new object[] {
                        customer,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule});
        }
        
        public System.IAsyncResult BeginStoreCustomerSmallDocument(System.Guid customer, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StoreCustomerSmallDocument", new object[] {
                        customer,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule}, callback, asyncState);
        }
        
        public void EndStoreCustomerSmallDocument(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void StoreCustomerSmallDocumentAsync(System.Guid customer, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule, object userState) {
            if ((this.StoreCustomerSmallDocumentOperationCompleted == null)) {
                this.StoreCustomerSmallDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStoreCustomerSmallDocumentOperationCompleted);
            }
            this.InvokeAsync("StoreCustomerSmallDocument", new object[] {
                        customer,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule}, this.StoreCustomerSmallDocumentOperationCompleted, userState);
        }
        
        public void StoreCustomerSmallDocumentAsync(System.Guid customer, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule) {
            this.StoreCustomerSmallDocumentAsync(customer, type, filename, data, description, contentType, rule, null);
        }
        
        private void OnStoreCustomerSmallDocumentOperationCompleted(object arg) {
            if ((this.StoreCustomerSmallDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StoreCustomerSmallDocumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/StoreEmployeeSmallDocument", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StoreEmployeeSmallDocument(System.Guid customer, System.Guid employee, string type, string filename, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, string description, string contentType, OverwriteRule rule) {
            this.Invoke("StoreEmployeeSmallDocument", new object[] {
                        customer,
                        employee,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule});
        }
        
        public System.IAsyncResult BeginStoreEmployeeSmallDocument(System.Guid customer, System.Guid employee, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StoreEmployeeSmallDocument", new object[] {
                        customer,
                        employee,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule}, callback, asyncState);
        }
        
        public void EndStoreEmployeeSmallDocument(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void StoreEmployeeSmallDocumentAsync(System.Guid customer, System.Guid employee, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule, object userState) {
            if ((this.StoreEmployeeSmallDocumentOperationCompleted == null)) {
                this.StoreEmployeeSmallDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStoreEmployeeSmallDocumentOperationCompleted);
            }
            this.InvokeAsync("StoreEmployeeSmallDocument", new object[] {
                        customer,
                        employee,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule}, this.StoreEmployeeSmallDocumentOperationCompleted, userState);
        }
        
        public void StoreEmployeeSmallDocumentAsync(System.Guid customer, System.Guid employee, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule) {
            this.StoreEmployeeSmallDocumentAsync(customer, employee, type, filename, data, description, contentType, rule, null);
        }
        
        private void OnStoreEmployeeSmallDocumentOperationCompleted(object arg) {
            if ((this.StoreEmployeeSmallDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StoreEmployeeSmallDocumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/StorePayCheckSmallDocument", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StorePayCheckSmallDocument(System.Guid customer, System.Guid paySlip, string type, string filename, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] data, string description, string contentType, OverwriteRule rule) {
            this.Invoke("StorePayCheckSmallDocument", new object[] {
                        customer,
                        paySlip,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule});
        }
        
        public System.IAsyncResult BeginStorePayCheckSmallDocument(System.Guid customer, System.Guid paySlip, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("StorePayCheckSmallDocument", new object[] {
                        customer,
                        paySlip,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule}, callback, asyncState);
        }
        
        public void EndStorePayCheckSmallDocument(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void StorePayCheckSmallDocumentAsync(System.Guid customer, System.Guid paySlip, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule, object userState) {
            if ((this.StorePayCheckSmallDocumentOperationCompleted == null)) {
                this.StorePayCheckSmallDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStorePayCheckSmallDocumentOperationCompleted);
            }
            this.InvokeAsync("StorePayCheckSmallDocument", new object[] {
                        customer,
                        paySlip,
                        type,
                        filename,
                        data,
                        description,
                        contentType,
                        rule}, this.StorePayCheckSmallDocumentOperationCompleted, userState);
        }
        
        public void StorePayCheckSmallDocumentAsync(System.Guid customer, System.Guid paySlip, string type, string filename, byte[] data, string description, string contentType, OverwriteRule rule) {
            this.StorePayCheckSmallDocumentAsync(customer, paySlip, type, filename, data, description, contentType, rule, null);
        }
        
        private void OnStorePayCheckSmallDocumentOperationCompleted(object arg) {
            if ((this.StorePayCheckSmallDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StorePayCheckSmallDocumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://payroll.example/CustomerAPI/LogConnection", RequestNamespace="http://payroll.example/CustomerAPI", ResponseNamespace="http://payroll.example/CustomerAPI", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogConnection(System.Guid customer, System.DateTime startDate, System.DateTime endDate) {
            this.Invoke("LogConnection", new object[] {
                        customer,
                        startDate,
                        endDate});
        }
        
        public System.IAsyncResult BeginLogConnection(System.Guid customer, System.DateTime startDate, System.DateTime endDate, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("LogConnection", new object[] {
                        customer,
                        startDate,
                        endDate}, callback, asyncState);
        }
        
        public void EndLogConnection(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void LogConnectionAsync(System.Guid customer, System.DateTime startDate, System.DateTime endDate, object userState) {
            if ((this.LogConnectionOperationCompleted == null)) {
                this.LogConnectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogConnectionOperationCompleted);
            }
            this.InvokeAsync("LogConnection", new object[] {
                        customer,
                        startDate,
                        endDate}, this.LogConnectionOperationCompleted, userState);
        }
        
        public void LogConnectionAsync(System.Guid customer, System.DateTime startDate, System.DateTime endDate) {
            this.LogConnectionAsync(customer, startDate, endDate, null);
        }
        
        private void OnLogConnectionOperationCompleted(object arg) {
            if ((this.LogConnectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LogConnectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
