using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Rastreamento.CyraVan.ServicoLinhas
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LinhasTerminaisAtualizacao", Namespace="http://schemas.datacontract.org/2004/07/BusClassesNet.Entidades.Atualizacao")]
    public class LinhasTerminaisAtualizacao : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ChegadaAnuladaField;
        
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
        private System.DateTime HoraPrevistaChegadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HoraPrevistaSaidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HoraRealizadaChegadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime HoraRealizadaSaidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorItinerarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorLinhaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorProximoTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdentificadorTerminalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaAnuladaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaQuebraPlanejamentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaidaSuprimidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TerminalAvulsoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<float> VelociadeMediaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool chegadaAdiantadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool chegadaAtrasadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool saidaAdiantadaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool saidaAtrasadaField;
        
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
        public System.DateTime HoraPrevistaChegada {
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
        public System.DateTime HoraPrevistaSaida {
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
        public System.DateTime HoraRealizadaChegada {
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
        public System.DateTime HoraRealizadaSaida {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool chegadaAdiantada {
            get {
                return this.chegadaAdiantadaField;
            }
            set {
                if ((this.chegadaAdiantadaField.Equals(value) != true)) {
                    this.chegadaAdiantadaField = value;
                    this.RaisePropertyChanged("chegadaAdiantada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool chegadaAtrasada {
            get {
                return this.chegadaAtrasadaField;
            }
            set {
                if ((this.chegadaAtrasadaField.Equals(value) != true)) {
                    this.chegadaAtrasadaField = value;
                    this.RaisePropertyChanged("chegadaAtrasada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool saidaAdiantada {
            get {
                return this.saidaAdiantadaField;
            }
            set {
                if ((this.saidaAdiantadaField.Equals(value) != true)) {
                    this.saidaAdiantadaField = value;
                    this.RaisePropertyChanged("saidaAdiantada");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool saidaAtrasada {
            get {
                return this.saidaAtrasadaField;
            }
            set {
                if ((this.saidaAtrasadaField.Equals(value) != true)) {
                    this.saidaAtrasadaField = value;
                    this.RaisePropertyChanged("saidaAtrasada");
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
