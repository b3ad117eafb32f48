namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AvisoNovosAlarmesBus", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades.Atualizacao")]
    public class AvisoNovosAlarmesBus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] AdicionaisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoAlarmeEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoAlarmeVeiculoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoDispositivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoEmpresaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoRegistroTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoRegistroTerminalOcorrenciaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoVeiculoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RegraOrigemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int VelocidadeField;
        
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
        public string[] Adicionais {
            get {
                return this.AdicionaisField;
            }
            set {
                if ((object.ReferenceEquals(this.AdicionaisField, value) != true)) {
                    this.AdicionaisField = value;
                    this.RaisePropertyChanged("Adicionais");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoAlarmeEvento {
            get {
                return this.CodigoAlarmeEventoField;
            }
            set {
                if ((this.CodigoAlarmeEventoField.Equals(value) != true)) {
                    this.CodigoAlarmeEventoField = value;
                    this.RaisePropertyChanged("CodigoAlarmeEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoAlarmeVeiculo {
            get {
                return this.CodigoAlarmeVeiculoField;
            }
            set {
                if ((this.CodigoAlarmeVeiculoField.Equals(value) != true)) {
                    this.CodigoAlarmeVeiculoField = value;
                    this.RaisePropertyChanged("CodigoAlarmeVeiculo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoDispositivo {
            get {
                return this.CodigoDispositivoField;
            }
            set {
                if ((this.CodigoDispositivoField.Equals(value) != true)) {
                    this.CodigoDispositivoField = value;
                    this.RaisePropertyChanged("CodigoDispositivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoEmpresa {
            get {
                return this.CodigoEmpresaField;
            }
            set {
                if ((this.CodigoEmpresaField.Equals(value) != true)) {
                    this.CodigoEmpresaField = value;
                    this.RaisePropertyChanged("CodigoEmpresa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoLinha {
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
        public int CodigoRegistroTerminal {
            get {
                return this.CodigoRegistroTerminalField;
            }
            set {
                if ((this.CodigoRegistroTerminalField.Equals(value) != true)) {
                    this.CodigoRegistroTerminalField = value;
                    this.RaisePropertyChanged("CodigoRegistroTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoRegistroTerminalOcorrencia {
            get {
                return this.CodigoRegistroTerminalOcorrenciaField;
            }
            set {
                if ((this.CodigoRegistroTerminalOcorrenciaField.Equals(value) != true)) {
                    this.CodigoRegistroTerminalOcorrenciaField = value;
                    this.RaisePropertyChanged("CodigoRegistroTerminalOcorrencia");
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
        public System.DateTime DataHora {
            get {
                return this.DataHoraField;
            }
            set {
                if ((this.DataHoraField.Equals(value) != true)) {
                    this.DataHoraField = value;
                    this.RaisePropertyChanged("DataHora");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Latitude {
            get {
                return this.LatitudeField;
            }
            set {
                if ((this.LatitudeField.Equals(value) != true)) {
                    this.LatitudeField = value;
                    this.RaisePropertyChanged("Latitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Longitude {
            get {
                return this.LongitudeField;
            }
            set {
                if ((this.LongitudeField.Equals(value) != true)) {
                    this.LongitudeField = value;
                    this.RaisePropertyChanged("Longitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RegraOrigem {
            get {
                return this.RegraOrigemField;
            }
            set {
                if ((this.RegraOrigemField.Equals(value) != true)) {
                    this.RegraOrigemField = value;
                    this.RaisePropertyChanged("RegraOrigem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Velocidade {
            get {
                return this.VelocidadeField;
            }
            set {
                if ((this.VelocidadeField.Equals(value) != true)) {
                    this.VelocidadeField = value;
                    this.RaisePropertyChanged("Velocidade");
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
