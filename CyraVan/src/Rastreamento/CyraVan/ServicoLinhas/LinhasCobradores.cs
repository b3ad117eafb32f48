namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhasCobradores", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades")]
    public class LinhasCobradores : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTabelaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoCobradorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EntradaPrevistaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime SaidaPrevistaField;
        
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
        public string DescricaoCobrador {
            get {
                return this.DescricaoCobradorField;
            }
            set {
                if ((object.ReferenceEquals(this.DescricaoCobradorField, value) != true)) {
                    this.DescricaoCobradorField = value;
                    this.RaisePropertyChanged("DescricaoCobrador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EntradaPrevista {
            get {
                return this.EntradaPrevistaField;
            }
            set {
                if ((this.EntradaPrevistaField.Equals(value) != true)) {
                    this.EntradaPrevistaField = value;
                    this.RaisePropertyChanged("EntradaPrevista");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Identificador {
            get {
                return this.IdentificadorField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorField, value) != true)) {
                    this.IdentificadorField = value;
                    this.RaisePropertyChanged("Identificador");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SaidaPrevista {
            get {
                return this.SaidaPrevistaField;
            }
            set {
                if ((this.SaidaPrevistaField.Equals(value) != true)) {
                    this.SaidaPrevistaField = value;
                    this.RaisePropertyChanged("SaidaPrevista");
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
