namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VeiculosLinhasTabelas", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades")]
    public class VeiculosLinhasTabelas : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTabelaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoVeiculoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataHoraFimField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataHoraInicioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorVeiculoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Codigo {
            get {
                return this.CodigoField;
            }
            set {
                if ((this.CodigoField.Equals(value) != true)) {
                    this.CodigoField = value;
                    this.RaisePropertyChanged("Codigo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoLinhaTabela {
            get {
                return this.CodigoLinhaTabelaField;
            }
            set {
                if ((this.CodigoLinhaTabelaField.Equals(value) != true)) {
                    this.CodigoLinhaTabelaField = value;
                    this.RaisePropertyChanged("CodigoLinhaTabela");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoVeiculo {
            get {
                return this.CodigoVeiculoField;
            }
            set {
                if ((this.CodigoVeiculoField.Equals(value) != true)) {
                    this.CodigoVeiculoField = value;
                    this.RaisePropertyChanged("CodigoVeiculo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataHoraFim {
            get {
                return this.DataHoraFimField;
            }
            set {
                if ((this.DataHoraFimField.Equals(value) != true)) {
                    this.DataHoraFimField = value;
                    this.RaisePropertyChanged("DataHoraFim");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataHoraInicio {
            get {
                return this.DataHoraInicioField;
            }
            set {
                if ((this.DataHoraInicioField.Equals(value) != true)) {
                    this.DataHoraInicioField = value;
                    this.RaisePropertyChanged("DataHoraInicio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificadorVeiculo {
            get {
                return this.IdentificadorVeiculoField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorVeiculoField, value) != true)) {
                    this.IdentificadorVeiculoField = value;
                    this.RaisePropertyChanged("IdentificadorVeiculo");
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
