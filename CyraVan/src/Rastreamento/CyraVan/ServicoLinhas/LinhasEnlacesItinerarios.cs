namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhasEnlacesItinerarios", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades")]
    public class LinhasEnlacesItinerarios : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CodigoLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoTerminalFimField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoTerminalInicioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DistanciaTotalMetrosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PlataformaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ToleranciaChegadaAdiantadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ToleranciaChegadaAtrasadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ToleranciaSaidaAdiantadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ToleranciaSaidaAtrasadaField;
        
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
        public System.Nullable<int> CodigoLinha {
            get {
                return this.CodigoLinhaField;
            }
            set {
                if ((this.CodigoLinhaField.Equals(value) != true)) {
                    this.CodigoLinhaField = value;
                    this.RaisePropertyChanged("CodigoLinha");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoTerminalFim {
            get {
                return this.CodigoTerminalFimField;
            }
            set {
                if ((this.CodigoTerminalFimField.Equals(value) != true)) {
                    this.CodigoTerminalFimField = value;
                    this.RaisePropertyChanged("CodigoTerminalFim");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoTerminalInicio {
            get {
                return this.CodigoTerminalInicioField;
            }
            set {
                if ((this.CodigoTerminalInicioField.Equals(value) != true)) {
                    this.CodigoTerminalInicioField = value;
                    this.RaisePropertyChanged("CodigoTerminalInicio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Descricao {
            get {
                return this.DescricaoField;
            }
            set {
                if ((object.ReferenceEquals(this.DescricaoField, value) != true)) {
                    this.DescricaoField = value;
                    this.RaisePropertyChanged("Descricao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DistanciaTotalMetros {
            get {
                return this.DistanciaTotalMetrosField;
            }
            set {
                if ((this.DistanciaTotalMetrosField.Equals(value) != true)) {
                    this.DistanciaTotalMetrosField = value;
                    this.RaisePropertyChanged("DistanciaTotalMetros");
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
        public string Plataforma {
            get {
                return this.PlataformaField;
            }
            set {
                if ((object.ReferenceEquals(this.PlataformaField, value) != true)) {
                    this.PlataformaField = value;
                    this.RaisePropertyChanged("Plataforma");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ToleranciaChegadaAdiantada {
            get {
                return this.ToleranciaChegadaAdiantadaField;
            }
            set {
                if ((this.ToleranciaChegadaAdiantadaField.Equals(value) != true)) {
                    this.ToleranciaChegadaAdiantadaField = value;
                    this.RaisePropertyChanged("ToleranciaChegadaAdiantada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ToleranciaChegadaAtrasada {
            get {
                return this.ToleranciaChegadaAtrasadaField;
            }
            set {
                if ((this.ToleranciaChegadaAtrasadaField.Equals(value) != true)) {
                    this.ToleranciaChegadaAtrasadaField = value;
                    this.RaisePropertyChanged("ToleranciaChegadaAtrasada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ToleranciaSaidaAdiantada {
            get {
                return this.ToleranciaSaidaAdiantadaField;
            }
            set {
                if ((this.ToleranciaSaidaAdiantadaField.Equals(value) != true)) {
                    this.ToleranciaSaidaAdiantadaField = value;
                    this.RaisePropertyChanged("ToleranciaSaidaAdiantada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ToleranciaSaidaAtrasada {
            get {
                return this.ToleranciaSaidaAtrasadaField;
            }
            set {
                if ((this.ToleranciaSaidaAtrasadaField.Equals(value) != true)) {
                    this.ToleranciaSaidaAtrasadaField = value;
                    this.RaisePropertyChanged("ToleranciaSaidaAtrasada");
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
