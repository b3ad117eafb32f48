namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AcumulaAtualizacoes", Namespace="http://schemas.datacontract.org/2004/07/ServicoLinhasTempoReal.Entidade.Atualizacao")]
    public class AcumulaAtualizacoes : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.AvisoNovosAlarmesBus[] ListaAlarmesBusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhasHistoricoAtualizacao[] ListaHistoricoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhaTerminalPontoOnibusAtualizacao[] ListaLinhaTerminalPontoOnibusAtualizacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.VeiculosOpRealizadasAtualizacao[] ListaVeiculosOpRealizadasAtualizacaoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool VeiculosOpRealizadasRecaregarField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool linhasTabelas_Del_AddField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaAtualizacao[] listaLinhasTabelasField;
        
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
        public Rastreamento.CyraVan.ServicoLinhas.AvisoNovosAlarmesBus[] ListaAlarmesBus {
            get {
                return this.ListaAlarmesBusField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaAlarmesBusField, value) != true)) {
                    this.ListaAlarmesBusField = value;
                    this.RaisePropertyChanged("ListaAlarmesBus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhasHistoricoAtualizacao[] ListaHistorico {
            get {
                return this.ListaHistoricoField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaHistoricoField, value) != true)) {
                    this.ListaHistoricoField = value;
                    this.RaisePropertyChanged("ListaHistorico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhaTerminalPontoOnibusAtualizacao[] ListaLinhaTerminalPontoOnibusAtualizacao {
            get {
                return this.ListaLinhaTerminalPontoOnibusAtualizacaoField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaLinhaTerminalPontoOnibusAtualizacaoField, value) != true)) {
                    this.ListaLinhaTerminalPontoOnibusAtualizacaoField = value;
                    this.RaisePropertyChanged("ListaLinhaTerminalPontoOnibusAtualizacao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.VeiculosOpRealizadasAtualizacao[] ListaVeiculosOpRealizadasAtualizacao {
            get {
                return this.ListaVeiculosOpRealizadasAtualizacaoField;
            }
            set {
                if ((object.ReferenceEquals(this.ListaVeiculosOpRealizadasAtualizacaoField, value) != true)) {
                    this.ListaVeiculosOpRealizadasAtualizacaoField = value;
                    this.RaisePropertyChanged("ListaVeiculosOpRealizadasAtualizacao");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool VeiculosOpRealizadasRecaregar {
            get {
                return this.VeiculosOpRealizadasRecaregarField;
            }
            set {
                if ((this.VeiculosOpRealizadasRecaregarField.Equals(value) != true)) {
                    this.VeiculosOpRealizadasRecaregarField = value;
                    this.RaisePropertyChanged("VeiculosOpRealizadasRecaregar");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool linhasTabelas_Del_Add {
            get {
                return this.linhasTabelas_Del_AddField;
            }
            set {
                if ((this.linhasTabelas_Del_AddField.Equals(value) != true)) {
                    this.linhasTabelas_Del_AddField = value;
                    this.RaisePropertyChanged("linhasTabelas_Del_Add");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaAtualizacao[] listaLinhasTabelas {
            get {
                return this.listaLinhasTabelasField;
            }
            set {
                if ((object.ReferenceEquals(this.listaLinhasTabelasField, value) != true)) {
                    this.listaLinhasTabelasField = value;
                    this.RaisePropertyChanged("listaLinhasTabelas");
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
