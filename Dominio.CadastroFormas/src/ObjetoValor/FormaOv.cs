/*
 * Extends Forma with entity display data: an optional entity type code, the entity's description
 * and identifier, and a reference point.
 */
using Contexto.CadastroFormas.Entidades;

namespace Dominio.CadastroFormas.ObjetoValor
{
    public class FormaOV : Forma
    {	
        public int? CodigoTipoEntidade { get; set; }

        public string DescricaoEntidade { get; set; }
        
        public string PontoReferencia { get; set; }
        
        public string IdentificadorEntidade { get; set; }
    }
}
