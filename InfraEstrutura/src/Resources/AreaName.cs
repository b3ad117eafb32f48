using System.ComponentModel;

namespace InfraEstrutura.Resources
{
    /// <summary>
    /// Enumerador das areas utilizadas nas views dos sistemas
    /// </summary>
    public enum AreaName
    {
        /// <summary>
        /// Each Description equals the area name that the views use, so renaming a member must keep
        /// its description text.
        /// </summary>
        [Description("Setores")]
        Setores,
        [Description("Autenticador")]
        Autenticador,
        [Description("VeiculosGenerico")]
        VeiculosGenerico,
        [Description("DemandaTarefa")]
        DemandaTarefa,
        [Description("QuadroConvocacoes")]
        QuadroConvocacoes,
        [Description("Controle")]
        Controle,
        [Description("SetoresShape")]
        SetoresShape,
        [Description("EditorRD")]
        EditorRD,
        [Description("Terminais")]
        Terminais,
        [Description("EditorRotas")]
        EditorRotas,
        [Description("Operacao")]
        Operacao,
        [Description("CadastroFormas")]
        CadastroFormas,
        [Description("Veiculos")]
        Veiculos,
        // Nome com que a área de setores pede as suas imagens.
        [Description("Setores")]
        Aplicacao = Setores

    }
}
