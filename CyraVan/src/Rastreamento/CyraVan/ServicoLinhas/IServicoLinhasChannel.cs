namespace Rastreamento.CyraVan.ServicoLinhas {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IServicoLinhasChannel : Rastreamento.CyraVan.ServicoLinhas.IServicoLinhas, System.ServiceModel.IClientChannel {
    }
}
