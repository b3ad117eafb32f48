using Contexto.Motoristas.Entidades;

namespace Area.QuadroConvocacoes.ViewModel
{
    /// <summary>
    /// Configuração de convocação da empresa do usuário.
    /// </summary>
    public class ConfiguracaoConvocacaoViewModel
    {
        public ConfiguracaoConvocacao Data { get; set; }
    }
}
