namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhasTerminais", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades")]
    public class LinhasTerminais : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ChegadaAdiantadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ChegadaAnuladaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ChegadaAtrasadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ChegadaQuebraPlanejamentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ChegadaSuprimidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoGrupoEntidadeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CodigoLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhasTabelasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CodigoOperacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DistanciaEnlaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> HoraPrevistaChegadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> HoraPrevistaSaidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> HoraRealizadaChegadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> HoraRealizadaSaidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorItinerarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorProximoTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhasEnlacesItinerarios LinhasEnlacesItinerarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhaTerminalPontoOnibus[] ListaLinhaTerminalPontoOnibusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaAdiantadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaAnuladaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaAtrasadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaQuebraPlanejamentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaSuprimidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TerminalAvulsoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> VelociadeMediaField;
        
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
        public bool ChegadaAdiantada {
            get {
                return this.ChegadaAdiantadaField;
            }
            set {
                if ((this.ChegadaAdiantadaField.Equals(value) != true)) {
                    this.ChegadaAdiantadaField = value;
                    this.RaisePropertyChanged("ChegadaAdiantada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ChegadaAnulada {
            get {
                return this.ChegadaAnuladaField;
            }
            set {
                if ((this.ChegadaAnuladaField.Equals(value) != true)) {
                    this.ChegadaAnuladaField = value;
                    this.RaisePropertyChanged("ChegadaAnulada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ChegadaAtrasada {
            get {
                return this.ChegadaAtrasadaField;
            }
            set {
                if ((this.ChegadaAtrasadaField.Equals(value) != true)) {
                    this.ChegadaAtrasadaField = value;
                    this.RaisePropertyChanged("ChegadaAtrasada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ChegadaQuebraPlanejamento {
            get {
                return this.ChegadaQuebraPlanejamentoField;
            }
            set {
                if ((this.ChegadaQuebraPlanejamentoField.Equals(value) != true)) {
                    this.ChegadaQuebraPlanejamentoField = value;
                    this.RaisePropertyChanged("ChegadaQuebraPlanejamento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ChegadaSuprimida {
            get {
                return this.ChegadaSuprimidaField;
            }
            set {
                if ((this.ChegadaSuprimidaField.Equals(value) != true)) {
                    this.ChegadaSuprimidaField = value;
                    this.RaisePropertyChanged("ChegadaSuprimida");
                }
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
        public int CodigoGrupoEntidade {
            get {
                return this.CodigoGrupoEntidadeField;
            }
            set {
                if ((this.CodigoGrupoEntidadeField.Equals(value) != true)) {
                    this.CodigoGrupoEntidadeField = value;
                    this.RaisePropertyChanged("CodigoGrupoEntidade");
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
        public int CodigoLinhasTabelas {
            get {
                return this.CodigoLinhasTabelasField;
            }
            set {
                if ((this.CodigoLinhasTabelasField.Equals(value) != true)) {
                    this.CodigoLinhasTabelasField = value;
                    this.RaisePropertyChanged("CodigoLinhasTabelas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> CodigoOperacao {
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
        public string DescricaoLinha {
            get {
                return this.DescricaoLinhaField;
            }
            set {
                if ((object.ReferenceEquals(this.DescricaoLinhaField, value) != true)) {
                    this.DescricaoLinhaField = value;
                    this.RaisePropertyChanged("DescricaoLinha");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DescricaoTerminal {
            get {
                return this.DescricaoTerminalField;
            }
            set {
                if ((object.ReferenceEquals(this.DescricaoTerminalField, value) != true)) {
                    this.DescricaoTerminalField = value;
                    this.RaisePropertyChanged("DescricaoTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> DistanciaEnlace {
            get {
                return this.DistanciaEnlaceField;
            }
            set {
                if ((this.DistanciaEnlaceField.Equals(value) != true)) {
                    this.DistanciaEnlaceField = value;
                    this.RaisePropertyChanged("DistanciaEnlace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> HoraPrevistaChegada {
            get {
                return this.HoraPrevistaChegadaField;
            }
            set {
                if ((this.HoraPrevistaChegadaField.Equals(value) != true)) {
                    this.HoraPrevistaChegadaField = value;
                    this.RaisePropertyChanged("HoraPrevistaChegada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> HoraPrevistaSaida {
            get {
                return this.HoraPrevistaSaidaField;
            }
            set {
                if ((this.HoraPrevistaSaidaField.Equals(value) != true)) {
                    this.HoraPrevistaSaidaField = value;
                    this.RaisePropertyChanged("HoraPrevistaSaida");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> HoraRealizadaChegada {
            get {
                return this.HoraRealizadaChegadaField;
            }
            set {
                if ((this.HoraRealizadaChegadaField.Equals(value) != true)) {
                    this.HoraRealizadaChegadaField = value;
                    this.RaisePropertyChanged("HoraRealizadaChegada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> HoraRealizadaSaida {
            get {
                return this.HoraRealizadaSaidaField;
            }
            set {
                if ((this.HoraRealizadaSaidaField.Equals(value) != true)) {
                    this.HoraRealizadaSaidaField = value;
                    this.RaisePropertyChanged("HoraRealizadaSaida");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificadorItinerario {
            get {
                return this.IdentificadorItinerarioField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorItinerarioField, value) != true)) {
                    this.IdentificadorItinerarioField = value;
                    this.RaisePropertyChanged("IdentificadorItinerario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificadorLinha {
            get {
                return this.IdentificadorLinhaField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorLinhaField, value) != true)) {
                    this.IdentificadorLinhaField = value;
                    this.RaisePropertyChanged("IdentificadorLinha");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificadorProximoTerminal {
            get {
                return this.IdentificadorProximoTerminalField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorProximoTerminalField, value) != true)) {
                    this.IdentificadorProximoTerminalField = value;
                    this.RaisePropertyChanged("IdentificadorProximoTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IdentificadorTerminal {
            get {
                return this.IdentificadorTerminalField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorTerminalField, value) != true)) {
                    this.IdentificadorTerminalField = value;
                    this.RaisePropertyChanged("IdentificadorTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhasEnlacesItinerarios LinhasEnlacesItinerario {
            get {
                return this.LinhasEnlacesItinerarioField;
            }
            set {
                if ((object.ReferenceEquals(this.LinhasEnlacesItinerarioField, value) != true)) {
                    this.LinhasEnlacesItinerarioField = value;
                    this.RaisePropertyChanged("LinhasEnlacesItinerario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhaTerminalPontoOnibus[] ListaLinhaTerminalPontoOnibus {
            get {
                return this.ListaLinhaTerminalPontoOnibusField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaLinhaTerminalPontoOnibusField, value) != true)) {
                    this.ListaLinhaTerminalPontoOnibusField = value;
                    this.RaisePropertyChanged("ListaLinhaTerminalPontoOnibus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SaidaAdiantada {
            get {
                return this.SaidaAdiantadaField;
            }
            set {
                if ((this.SaidaAdiantadaField.Equals(value) != true)) {
                    this.SaidaAdiantadaField = value;
                    this.RaisePropertyChanged("SaidaAdiantada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SaidaAnulada {
            get {
                return this.SaidaAnuladaField;
            }
            set {
                if ((this.SaidaAnuladaField.Equals(value) != true)) {
                    this.SaidaAnuladaField = value;
                    this.RaisePropertyChanged("SaidaAnulada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SaidaAtrasada {
            get {
                return this.SaidaAtrasadaField;
            }
            set {
                if ((this.SaidaAtrasadaField.Equals(value) != true)) {
                    this.SaidaAtrasadaField = value;
                    this.RaisePropertyChanged("SaidaAtrasada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SaidaQuebraPlanejamento {
            get {
                return this.SaidaQuebraPlanejamentoField;
            }
            set {
                if ((this.SaidaQuebraPlanejamentoField.Equals(value) != true)) {
                    this.SaidaQuebraPlanejamentoField = value;
                    this.RaisePropertyChanged("SaidaQuebraPlanejamento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool SaidaSuprimida {
            get {
                return this.SaidaSuprimidaField;
            }
            set {
                if ((this.SaidaSuprimidaField.Equals(value) != true)) {
                    this.SaidaSuprimidaField = value;
                    this.RaisePropertyChanged("SaidaSuprimida");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TerminalAvulso {
            get {
                return this.TerminalAvulsoField;
            }
            set {
                if ((this.TerminalAvulsoField.Equals(value) != true)) {
                    this.TerminalAvulsoField = value;
                    this.RaisePropertyChanged("TerminalAvulso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<float> VelociadeMedia {
            get {
                return this.VelociadeMediaField;
            }
            set {
                if ((this.VelociadeMediaField.Equals(value) != true)) {
                    this.VelociadeMediaField = value;
                    this.RaisePropertyChanged("VelociadeMedia");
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
