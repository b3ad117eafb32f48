namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhaTerminalPontoOnibus", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades")]
    public class LinhaTerminalPontoOnibus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaEnlacePtoOnibusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTabelaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraRealizadaParadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraRealizadaPassagemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double DistanciaPercentualField;
        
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
        public int CodigoLinhaEnlacePtoOnibus {
            get {
                return this.CodigoLinhaEnlacePtoOnibusField;
            }
            set {
                if ((this.CodigoLinhaEnlacePtoOnibusField.Equals(value) != true)) {
                    this.CodigoLinhaEnlacePtoOnibusField = value;
                    this.RaisePropertyChanged("CodigoLinhaEnlacePtoOnibus");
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
        public int CodigoLinhaTerminal {
            get {
                return this.CodigoLinhaTerminalField;
            }
            set {
                if ((this.CodigoLinhaTerminalField.Equals(value) != true)) {
                    this.CodigoLinhaTerminalField = value;
                    this.RaisePropertyChanged("CodigoLinhaTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataHoraRealizadaParada {
            get {
                return this.DataHoraRealizadaParadaField;
            }
            set {
                if ((this.DataHoraRealizadaParadaField.Equals(value) != true)) {
                    this.DataHoraRealizadaParadaField = value;
                    this.RaisePropertyChanged("DataHoraRealizadaParada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataHoraRealizadaPassagem {
            get {
                return this.DataHoraRealizadaPassagemField;
            }
            set {
                if ((this.DataHoraRealizadaPassagemField.Equals(value) != true)) {
                    this.DataHoraRealizadaPassagemField = value;
                    this.RaisePropertyChanged("DataHoraRealizadaPassagem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double DistanciaPercentual {
            get {
                return this.DistanciaPercentualField;
            }
            set {
                if ((this.DistanciaPercentualField.Equals(value) != true)) {
                    this.DistanciaPercentualField = value;
                    this.RaisePropertyChanged("DistanciaPercentual");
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
