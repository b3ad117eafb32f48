/*
 * Carries identifier, description and optional line and company codes for the data-layer
 * VerificarIdentificadorDescricaoLinha check.
 */
namespace Dominio.EditorLinhas.Comandos
{
    public class VerificacaoLinhaComando
    {
        public string Identificador { get; set; }
        public string Descricao { get; set; }
        public int? Codigo { get; set; }
        public int? CodigoEmpresa { get; set; }       
    }
}
