namespace eFaturaWS {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserInfo", Namespace="http://www.diyalogo.com.tr/sendEArchiveXml")]
    public class UserInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pKNField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string gBNField;

        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PKN {
            get {
                return this.pKNField;
            }
            set {
                if ((object.ReferenceEquals(this.pKNField, value) != true)) {
                    this.pKNField = value;
                    this.RaisePropertyChanged("PKN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string GBN {
            get {
                return this.gBNField;
            }
            set {
                if ((object.ReferenceEquals(this.gBNField, value) != true)) {
                    this.gBNField = value;
                    this.RaisePropertyChanged("GBN");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceSummaryReport", Namespace="http://www.diyalogo.com.tr/sendEArchiveXml")]
    public class InvoiceSummaryReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime issueDateField;
        
        private int invoiceCountField;
        
        private decimal invoiceTotalField;
        
        private decimal invoiceTotalWithOutTaxesField;
        
        private decimal taxesTotalField;
        
        private int cancelInvoiceCountField;
        
        private decimal cancelInvoiceTotalField;
        
        private decimal cancelInvoiceTotalWithOutTaxesField;
        
        private decimal cancelTaxesTotalField;
        
        private int invoiceCountWithoutCancelField;
        
        private decimal invoiceTotalWithoutCancelField;
        
        private decimal invoiceTotalWithOutTaxesWithoutCancelField;
        
        private decimal taxesTotalWithoutCancelField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime IssueDate {
            get {
                return this.issueDateField;
            }
            set {
                if ((this.issueDateField.Equals(value) != true)) {
                    this.issueDateField = value;
                    this.RaisePropertyChanged("IssueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int InvoiceCount {
            get {
                return this.invoiceCountField;
            }
            set {
                if ((this.invoiceCountField.Equals(value) != true)) {
                    this.invoiceCountField = value;
                    this.RaisePropertyChanged("InvoiceCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public decimal InvoiceTotal {
            get {
                return this.invoiceTotalField;
            }
            set {
                if ((this.invoiceTotalField.Equals(value) != true)) {
                    this.invoiceTotalField = value;
                    this.RaisePropertyChanged("InvoiceTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public decimal InvoiceTotalWithOutTaxes {
            get {
                return this.invoiceTotalWithOutTaxesField;
            }
            set {
                if ((this.invoiceTotalWithOutTaxesField.Equals(value) != true)) {
                    this.invoiceTotalWithOutTaxesField = value;
                    this.RaisePropertyChanged("InvoiceTotalWithOutTaxes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public decimal TaxesTotal {
            get {
                return this.taxesTotalField;
            }
            set {
                if ((this.taxesTotalField.Equals(value) != true)) {
                    this.taxesTotalField = value;
                    this.RaisePropertyChanged("TaxesTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int CancelInvoiceCount {
            get {
                return this.cancelInvoiceCountField;
            }
            set {
                if ((this.cancelInvoiceCountField.Equals(value) != true)) {
                    this.cancelInvoiceCountField = value;
                    this.RaisePropertyChanged("CancelInvoiceCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public decimal CancelInvoiceTotal {
            get {
                return this.cancelInvoiceTotalField;
            }
            set {
                if ((this.cancelInvoiceTotalField.Equals(value) != true)) {
                    this.cancelInvoiceTotalField = value;
                    this.RaisePropertyChanged("CancelInvoiceTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public decimal CancelInvoiceTotalWithOutTaxes {
            get {
                return this.cancelInvoiceTotalWithOutTaxesField;
            }
            set {
                if ((this.cancelInvoiceTotalWithOutTaxesField.Equals(value) != true)) {
                    this.cancelInvoiceTotalWithOutTaxesField = value;
                    this.RaisePropertyChanged("CancelInvoiceTotalWithOutTaxes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public decimal CancelTaxesTotal {
            get {
                return this.cancelTaxesTotalField;
            }
            set {
                if ((this.cancelTaxesTotalField.Equals(value) != true)) {
                    this.cancelTaxesTotalField = value;
                    this.RaisePropertyChanged("CancelTaxesTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int InvoiceCountWithoutCancel {
            get {
                return this.invoiceCountWithoutCancelField;
            }
            set {
                if ((this.invoiceCountWithoutCancelField.Equals(value) != true)) {
                    this.invoiceCountWithoutCancelField = value;
                    this.RaisePropertyChanged("InvoiceCountWithoutCancel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public decimal InvoiceTotalWithoutCancel {
            get {
                return this.invoiceTotalWithoutCancelField;
            }
            set {
                if ((this.invoiceTotalWithoutCancelField.Equals(value) != true)) {
                    this.invoiceTotalWithoutCancelField = value;
                    this.RaisePropertyChanged("InvoiceTotalWithoutCancel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public decimal InvoiceTotalWithOutTaxesWithoutCancel {
            get {
                return this.invoiceTotalWithOutTaxesWithoutCancelField;
            }
            set {
                if ((this.invoiceTotalWithOutTaxesWithoutCancelField.Equals(value) != true)) {
                    this.invoiceTotalWithOutTaxesWithoutCancelField = value;
                    this.RaisePropertyChanged("InvoiceTotalWithOutTaxesWithoutCancel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public decimal TaxesTotalWithoutCancel {
            get {
                return this.taxesTotalWithoutCancelField;
            }
            set {
                if ((this.taxesTotalWithoutCancelField.Equals(value) != true)) {
                    this.taxesTotalWithoutCancelField = value;
                    this.RaisePropertyChanged("TaxesTotalWithoutCancel");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerInvoice", Namespace="http://www.diyalogo.com.tr/sendEArchiveXml")]
    public class CustomerInvoice : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int eArsivIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string invoiceIdField;
        
        private System.DateTime invoiceDateField;
        
        private decimal invoiceTotalWithOutTaxesField;
        
        private decimal taxesTotalField;
        
        private decimal invoiceTotalField;
        
        private decimal allowanceTotalAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerVknTcknField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customerPartyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pDFUrlField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int eArsivId {
            get {
                return this.eArsivIdField;
            }
            set {
                if ((this.eArsivIdField.Equals(value) != true)) {
                    this.eArsivIdField = value;
                    this.RaisePropertyChanged("eArsivId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string InvoiceId {
            get {
                return this.invoiceIdField;
            }
            set {
                if ((object.ReferenceEquals(this.invoiceIdField, value) != true)) {
                    this.invoiceIdField = value;
                    this.RaisePropertyChanged("InvoiceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime InvoiceDate {
            get {
                return this.invoiceDateField;
            }
            set {
                if ((this.invoiceDateField.Equals(value) != true)) {
                    this.invoiceDateField = value;
                    this.RaisePropertyChanged("InvoiceDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public decimal InvoiceTotalWithOutTaxes {
            get {
                return this.invoiceTotalWithOutTaxesField;
            }
            set {
                if ((this.invoiceTotalWithOutTaxesField.Equals(value) != true)) {
                    this.invoiceTotalWithOutTaxesField = value;
                    this.RaisePropertyChanged("InvoiceTotalWithOutTaxes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public decimal TaxesTotal {
            get {
                return this.taxesTotalField;
            }
            set {
                if ((this.taxesTotalField.Equals(value) != true)) {
                    this.taxesTotalField = value;
                    this.RaisePropertyChanged("TaxesTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public decimal InvoiceTotal {
            get {
                return this.invoiceTotalField;
            }
            set {
                if ((this.invoiceTotalField.Equals(value) != true)) {
                    this.invoiceTotalField = value;
                    this.RaisePropertyChanged("InvoiceTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public decimal AllowanceTotalAmount {
            get {
                return this.allowanceTotalAmountField;
            }
            set {
                if ((this.allowanceTotalAmountField.Equals(value) != true)) {
                    this.allowanceTotalAmountField = value;
                    this.RaisePropertyChanged("AllowanceTotalAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string CustomerVknTckn {
            get {
                return this.customerVknTcknField;
            }
            set {
                if ((object.ReferenceEquals(this.customerVknTcknField, value) != true)) {
                    this.customerVknTcknField = value;
                    this.RaisePropertyChanged("CustomerVknTckn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string CustomerPartyName {
            get {
                return this.customerPartyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.customerPartyNameField, value) != true)) {
                    this.customerPartyNameField = value;
                    this.RaisePropertyChanged("CustomerPartyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                if ((object.ReferenceEquals(this.statusField, value) != true)) {
                    this.statusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                if ((object.ReferenceEquals(this.emailField, value) != true)) {
                    this.emailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string PDFUrl {
            get {
                return this.pDFUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.pDFUrlField, value) != true)) {
                    this.pDFUrlField = value;
                    this.RaisePropertyChanged("PDFUrl");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InvoiceReport", Namespace="http://www.diyalogo.com.tr/sendEArchiveXml")]
    public class InvoiceReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int idField;
        
        private System.DateTime createdField;
        
        private System.DateTime issueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string elementIdField;
        
        private System.Guid uuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string packetRefField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string currencyUnitField;
        
        private decimal invoiceTotalField;
        
        private bool cancelField;
        
        private int statusField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int id {
            get {
                return this.idField;
            }
            set {
                if ((this.idField.Equals(value) != true)) {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.DateTime Created {
            get {
                return this.createdField;
            }
            set {
                if ((this.createdField.Equals(value) != true)) {
                    this.createdField = value;
                    this.RaisePropertyChanged("Created");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime IssueDate {
            get {
                return this.issueDateField;
            }
            set {
                if ((this.issueDateField.Equals(value) != true)) {
                    this.issueDateField = value;
                    this.RaisePropertyChanged("IssueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ElementId {
            get {
                return this.elementIdField;
            }
            set {
                if ((object.ReferenceEquals(this.elementIdField, value) != true)) {
                    this.elementIdField = value;
                    this.RaisePropertyChanged("ElementId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Guid Uuid {
            get {
                return this.uuidField;
            }
            set {
                if ((this.uuidField.Equals(value) != true)) {
                    this.uuidField = value;
                    this.RaisePropertyChanged("Uuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string PacketRef {
            get {
                return this.packetRefField;
            }
            set {
                if ((object.ReferenceEquals(this.packetRefField, value) != true)) {
                    this.packetRefField = value;
                    this.RaisePropertyChanged("PacketRef");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string CurrencyUnit {
            get {
                return this.currencyUnitField;
            }
            set {
                if ((object.ReferenceEquals(this.currencyUnitField, value) != true)) {
                    this.currencyUnitField = value;
                    this.RaisePropertyChanged("CurrencyUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public decimal InvoiceTotal {
            get {
                return this.invoiceTotalField;
            }
            set {
                if ((this.invoiceTotalField.Equals(value) != true)) {
                    this.invoiceTotalField = value;
                    this.RaisePropertyChanged("InvoiceTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool Cancel {
            get {
                return this.cancelField;
            }
            set {
                if ((this.cancelField.Equals(value) != true)) {
                    this.cancelField = value;
                    this.RaisePropertyChanged("Cancel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int Status {
            get {
                return this.statusField;
            }
            set {
                if ((this.statusField.Equals(value) != true)) {
                    this.statusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
