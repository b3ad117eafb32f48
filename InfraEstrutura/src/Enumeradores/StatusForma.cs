/*
 * Three form states. Ativa is zero, so it is the default value.
 */
namespace InfraEstrutura.Enumeradores
{
   public enum StatusForma
    {
       Ativa,
       Edicao,
       Finalizada
    }
}
