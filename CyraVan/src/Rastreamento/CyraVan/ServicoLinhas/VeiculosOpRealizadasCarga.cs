namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VeiculosOpRealizadasCarga", Namespace="http://schemas.datacontract.org/2004/07/ServicoLinhasTempoReal.Entidade.Carga")]
    public class VeiculosOpRealizadasCarga : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoOperacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoVeiculoField;
        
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
        public int CodigoOperacao {
            get {
                return this.CodigoOperacaoField;
            }
            set {
                if ((this.CodigoOperacaoField.Equals(value) != true)) {
                    this.CodigoOperacaoField = value;
                    this.RaisePropertyChanged("CodigoOperacao");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
