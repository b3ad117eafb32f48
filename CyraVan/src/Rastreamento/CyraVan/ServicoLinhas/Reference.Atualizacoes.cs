#pragma warning disable 1591

namespace Rastreamento.CyraVan.ServicoLinhas {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhaTerminalPontoOnibusAtualizacao", Namespace="http://schemas.datacontract.org/2004/07/ServicoLinhasTempoReal.Entidade.Atualiz" +
        "acao")]
    public partial class LinhaTerminalPontoOnibusAtualizacao : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaEnlacePtoOnibusField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTabelaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTerminalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataHoraRealizadaParadaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataHoraRealizadaPassagemField;
        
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
        public System.Nullable<System.DateTime> DataHoraRealizadaParada {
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
        public System.Nullable<System.DateTime> DataHoraRealizadaPassagem {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VeiculosOpRealizadasAtualizacao", Namespace="http://schemas.datacontract.org/2004/07/ServicoLinhasTempoReal.Entidade.Atualiz" +
        "acao")]
    public partial class VeiculosOpRealizadasAtualizacao : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoOperacaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhaTabelaAtualizacao", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades.Atualizacao")]
    public partial class LinhaTabelaAtualizacao : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CodigoOperacaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoProximoTerminalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoTerminalVigenteField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoVeiculoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataExecucaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraAtivacaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraFimRealizadoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraInicioField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraInsercaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DentroTerminalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoLinhaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorJornadaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorLinhaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorTabelaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorVeiculoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LinhaAtivaQuadroSinoticoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid LinhaTabelaGuidField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private LinhasTerminaisAtualizacao[] LinhasTerminaisAtualizacaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PainelInfoDentroTerminalField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PainelInfoDentroTerminalCodigoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> StatusIntegracaoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private float ViagensField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ViagensPrevistaRealField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ViagensRealizadaField;
        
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
        public int CodigoProximoTerminal {
            get {
                return this.CodigoProximoTerminalField;
            }
            set {
                if ((this.CodigoProximoTerminalField.Equals(value) != true)) {
                    this.CodigoProximoTerminalField = value;
                    this.RaisePropertyChanged("CodigoProximoTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CodigoTerminalVigente {
            get {
                return this.CodigoTerminalVigenteField;
            }
            set {
                if ((this.CodigoTerminalVigenteField.Equals(value) != true)) {
                    this.CodigoTerminalVigenteField = value;
                    this.RaisePropertyChanged("CodigoTerminalVigente");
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
        public System.DateTime DataExecucao {
            get {
                return this.DataExecucaoField;
            }
            set {
                if ((this.DataExecucaoField.Equals(value) != true)) {
                    this.DataExecucaoField = value;
                    this.RaisePropertyChanged("DataExecucao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataHoraAtivacao {
            get {
                return this.DataHoraAtivacaoField;
            }
            set {
                if ((this.DataHoraAtivacaoField.Equals(value) != true)) {
                    this.DataHoraAtivacaoField = value;
                    this.RaisePropertyChanged("DataHoraAtivacao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataHoraFimRealizado {
            get {
                return this.DataHoraFimRealizadoField;
            }
            set {
                if ((this.DataHoraFimRealizadoField.Equals(value) != true)) {
                    this.DataHoraFimRealizadoField = value;
                    this.RaisePropertyChanged("DataHoraFimRealizado");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DataHoraInicio {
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
        public System.DateTime DataHoraInsercao {
            get {
                return this.DataHoraInsercaoField;
            }
            set {
                if ((this.DataHoraInsercaoField.Equals(value) != true)) {
                    this.DataHoraInsercaoField = value;
                    this.RaisePropertyChanged("DataHoraInsercao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DentroTerminal {
            get {
                return this.DentroTerminalField;
            }
            set {
                if ((this.DentroTerminalField.Equals(value) != true)) {
                    this.DentroTerminalField = value;
                    this.RaisePropertyChanged("DentroTerminal");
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
        public string IdentificadorJornada {
            get {
                return this.IdentificadorJornadaField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorJornadaField, value) != true)) {
                    this.IdentificadorJornadaField = value;
                    this.RaisePropertyChanged("IdentificadorJornada");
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
        public string IdentificadorTabela {
            get {
                return this.IdentificadorTabelaField;
            }
            set {
                if ((object.ReferenceEquals(this.IdentificadorTabelaField, value) != true)) {
                    this.IdentificadorTabelaField = value;
                    this.RaisePropertyChanged("IdentificadorTabela");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LinhaAtivaQuadroSinotico {
            get {
                return this.LinhaAtivaQuadroSinoticoField;
            }
            set {
                if ((this.LinhaAtivaQuadroSinoticoField.Equals(value) != true)) {
                    this.LinhaAtivaQuadroSinoticoField = value;
                    this.RaisePropertyChanged("LinhaAtivaQuadroSinotico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid LinhaTabelaGuid {
            get {
                return this.LinhaTabelaGuidField;
            }
            set {
                if ((this.LinhaTabelaGuidField.Equals(value) != true)) {
                    this.LinhaTabelaGuidField = value;
                    this.RaisePropertyChanged("LinhaTabelaGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LinhasTerminaisAtualizacao[] LinhasTerminaisAtualizacao {
            get {
                return this.LinhasTerminaisAtualizacaoField;
            }
            set {
                if ((object.ReferenceEquals(this.LinhasTerminaisAtualizacaoField, value) != true)) {
                    this.LinhasTerminaisAtualizacaoField = value;
                    this.RaisePropertyChanged("LinhasTerminaisAtualizacao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PainelInfoDentroTerminal {
            get {
                return this.PainelInfoDentroTerminalField;
            }
            set {
                if ((this.PainelInfoDentroTerminalField.Equals(value) != true)) {
                    this.PainelInfoDentroTerminalField = value;
                    this.RaisePropertyChanged("PainelInfoDentroTerminal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PainelInfoDentroTerminalCodigo {
            get {
                return this.PainelInfoDentroTerminalCodigoField;
            }
            set {
                if ((this.PainelInfoDentroTerminalCodigoField.Equals(value) != true)) {
                    this.PainelInfoDentroTerminalCodigoField = value;
                    this.RaisePropertyChanged("PainelInfoDentroTerminalCodigo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> StatusIntegracao {
            get {
                return this.StatusIntegracaoField;
            }
            set {
                if ((this.StatusIntegracaoField.Equals(value) != true)) {
                    this.StatusIntegracaoField = value;
                    this.RaisePropertyChanged("StatusIntegracao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Viagens {
            get {
                return this.ViagensField;
            }
            set {
                if ((this.ViagensField.Equals(value) != true)) {
                    this.ViagensField = value;
                    this.RaisePropertyChanged("Viagens");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ViagensPrevistaReal {
            get {
                return this.ViagensPrevistaRealField;
            }
            set {
                if ((this.ViagensPrevistaRealField.Equals(value) != true)) {
                    this.ViagensPrevistaRealField = value;
                    this.RaisePropertyChanged("ViagensPrevistaReal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ViagensRealizada {
            get {
                return this.ViagensRealizadaField;
            }
            set {
                if ((this.ViagensRealizadaField.Equals(value) != true)) {
                    this.ViagensRealizadaField = value;
                    this.RaisePropertyChanged("ViagensRealizada");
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

#pragma warning restore 1591
