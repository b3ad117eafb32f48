namespace Rastreamento.CyraVan.ServicoLinhas {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServicoLinhasClient : System.ServiceModel.ClientBase<IServicoLinhas>, IServicoLinhas {
        
        public ServicoLinhasClient() {
        }
        
        public ServicoLinhasClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServicoLinhasClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServicoLinhasClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServicoLinhasClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga CarregarLinha(int codigo) {
            return base.Channel.CarregarLinha(codigo);
        }
        
        public Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga[] CarregarLinhas() {
            return base.Channel.CarregarLinhas();
        }
        
        public Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaGuid[] CarregarChaves() {
            return base.Channel.CarregarChaves();
        }
        
        public Rastreamento.CyraVan.ServicoLinhas.VeiculosOpRealizadasCarga[] CarregarVeiOpRealizada() {
            return base.Channel.CarregarVeiOpRealizada();
        }
        
        public Rastreamento.CyraVan.ServicoLinhas.AcumulaAtualizacoes CarregarEventos() {
            return base.Channel.CarregarEventos();
        }
        
        public bool IsAlive() {
            return base.Channel.IsAlive();
        }
    }
}
