namespace Rastreamento.CyraVan.ServicoLinhas {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]

    [System.Runtime.Serialization.DataContractAttribute(Name="LinhaTabelaCarga", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades.Carga")]
    public class LinhaTabelaCarga : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> CodigoOperacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoProximoTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoTerminalVigenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoVeiculoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataExecucaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataHoraAtivacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraFimPrevistoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataHoraFimRealizadoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraInicioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraInsercaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DentroTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescricaoLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorJornadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorTabelaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorVeiculoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LinhaAtivaQuadroSinoticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid LinhaTabelaGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhasHistoricoAtualizacao LinhasHistoricoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhasTerminais[] LinhasTerminaisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhasCobradores[] ListaCobradoresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhasMotorista[] ListaMotoristasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.VeiculosLinhasTabelas[] ListaVeiculosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PainelInfoDentroTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PainelInfoDentroTerminalCodigoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> StatusIntegracaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ViagensField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double ViagensPrevistaRealField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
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
        public System.Nullable<System.DateTime> DataHoraAtivacao {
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
        public System.DateTime DataHoraFimPrevisto {
            get {
                return this.DataHoraFimPrevistoField;
            }
            set {
                if ((this.DataHoraFimPrevistoField.Equals(value) != true)) {
                    this.DataHoraFimPrevistoField = value;
                    this.RaisePropertyChanged("DataHoraFimPrevisto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataHoraFimRealizado {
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
        public Rastreamento.CyraVan.ServicoLinhas.LinhasHistoricoAtualizacao LinhasHistorico {
            get {
                return this.LinhasHistoricoField;
            }
            set {
                if ((object.ReferenceEquals(this.LinhasHistoricoField, value) != true)) {
                    this.LinhasHistoricoField = value;
                    this.RaisePropertyChanged("LinhasHistorico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhasTerminais[] LinhasTerminais {
            get {
                return this.LinhasTerminaisField;
            }
            set {
                if ((object.ReferenceEquals(this.LinhasTerminaisField, value) != true)) {
                    this.LinhasTerminaisField = value;
                    this.RaisePropertyChanged("LinhasTerminais");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhasCobradores[] ListaCobradores {
            get {
                return this.ListaCobradoresField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaCobradoresField, value) != true)) {
                    this.ListaCobradoresField = value;
                    this.RaisePropertyChanged("ListaCobradores");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhasMotorista[] ListaMotoristas {
            get {
                return this.ListaMotoristasField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaMotoristasField, value) != true)) {
                    this.ListaMotoristasField = value;
                    this.RaisePropertyChanged("ListaMotoristas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.VeiculosLinhasTabelas[] ListaVeiculos {
            get {
                return this.ListaVeiculosField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaVeiculosField, value) != true)) {
                    this.ListaVeiculosField = value;
                    this.RaisePropertyChanged("ListaVeiculos");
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
        public double Viagens {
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhasHistoricoAtualizacao", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades")]
    public class LinhasHistoricoAtualizacao : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoLinhaTabelaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoPontoOnibusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CodigoRegistroTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DataHoraPrevisaoChegadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double DistanciaPercentualField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool InconformidadePrevisaoChegadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LongitudeField;
        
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
        public int CodigoPontoOnibus {
            get {
                return this.CodigoPontoOnibusField;
            }
            set {
                if ((this.CodigoPontoOnibusField.Equals(value) != true)) {
                    this.CodigoPontoOnibusField = value;
                    this.RaisePropertyChanged("CodigoPontoOnibus");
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
        public System.DateTime DataHoraPrevisaoChegada {
            get {
                return this.DataHoraPrevisaoChegadaField;
            }
            set {
                if ((this.DataHoraPrevisaoChegadaField.Equals(value) != true)) {
                    this.DataHoraPrevisaoChegadaField = value;
                    this.RaisePropertyChanged("DataHoraPrevisaoChegada");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool InconformidadePrevisaoChegada {
            get {
                return this.InconformidadePrevisaoChegadaField;
            }
            set {
                if ((this.InconformidadePrevisaoChegadaField.Equals(value) != true)) {
                    this.InconformidadePrevisaoChegadaField = value;
                    this.RaisePropertyChanged("InconformidadePrevisaoChegada");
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
