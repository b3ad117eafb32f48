/*
 * One photo entry of an OcorrenciaNavegador, linked by CodigoOcorrencia and stored as an
 * identifier string.
 */
namespace Contexto.Setores.Entidades
{
    public class OcorrenciaNavegadorFoto
    {
        public int Codigo { get; set; }

        public int CodigoOcorrencia { get; set; }

        public string Identificador { get; set; }

        public virtual OcorrenciaNavegador OcorrenciaNavegador { get; set; }
    }
}
