namespace Rastreamento.CyraVan.ServicoLinhas
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://servicos-frota.example", ConfigurationName="ServicoLinhas.IServicoLinhas")]
    public interface IServicoLinhas
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos-frota.example/IServicoLinhas/CarregarLinha", ReplyAction="http://servicos-frota.example/IServicoLinhas/CarregarLinhaResponse")]
        LinhaTabelaCarga CarregarLinha(int codigo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos-frota.example/IServicoLinhas/CarregarLinhas", ReplyAction="http://servicos-frota.example/IServicoLinhas/CarregarLinhasResponse")]
        LinhaTabelaCarga[] CarregarLinhas();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos-frota.example/IServicoLinhas/CarregarChaves", ReplyAction="http://servicos-frota.example/IServicoLinhas/CarregarChavesResponse")]
        LinhaTabelaGuid[] CarregarChaves();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos-frota.example/IServicoLinhas/CarregarVeiOpRealizada", ReplyAction="http://servicos-frota.example/IServicoLinhas/CarregarVeiOpRealizadaResponse")]
        VeiculosOpRealizadasCarga[] CarregarVeiOpRealizada();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos-frota.example/IServicoLinhas/CarregarEventos", ReplyAction="http://servicos-frota.example/IServicoLinhas/CarregarEventosResponse")]
        AcumulaAtualizacoes CarregarEventos();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://servicos-frota.example/IServicoLinhas/IsAlive", ReplyAction="http://servicos-frota.example/IServicoLinhas/IsAliveResponse")]
        bool IsAlive();
    }
}
