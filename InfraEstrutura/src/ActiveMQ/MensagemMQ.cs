using System;
using System.ComponentModel;
using System.Reflection;
using Apache.NMS;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace InfraEstrutura.ActiveMQ
{
    /// <summary>
    /// Mensagem recebida de um tópico do ActiveMQ. O texto da mensagem é o conteúdo, em JSON; a
    /// propriedade "Funcao" da mensagem, quando existe, diz qual função a produziu. O conteúdo pode
    /// vir puro ou dentro de um envelope: Pacote ({"Mensagem": ...}) ou PacoteEvento
    /// ({"Tipo": ..., "Evento": ...}).
    /// </summary>
    public class MensagemMQ
    {
        #region Atributos

        public const string PropriedadeFuncao = "Funcao";

        private static readonly JsonSerializer serializador = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new KeyValuePairConverter() } });

        private readonly string conteudo;
        private readonly string funcao;

        #endregion

        public MensagemMQ(ITextMessage mensagem)
        {
            // Uma mensagem que não é de texto chega como null e fica sem conteúdo e sem função.
            conteudo = mensagem?.Text;
            funcao = mensagem?.Properties.GetString(PropriedadeFuncao);
        }

        #region Conteúdo

        public string GetConteudoCru()
        {
            return conteudo;
        }

        /// <summary>
        /// O conteúdo como T, tirado do envelope Pacote quando vem nele. Null (default) quando não
        /// há conteúdo ou quando o conteúdo é uma lista e T não é, ou o contrário.
        /// </summary>
        public T GetConteudo<T>()
        {
            return Converter<T>(Desembrulhar<T>(LerConteudo(), "Mensagem"));
        }

        /// <summary>
        /// O conteúdo puro como T, sem envelope. Null (default) quando não há conteúdo ou quando o
        /// conteúdo é uma lista e T não é, ou o contrário.
        /// </summary>
        public T ParseConteudo<T>()
        {
            return Converter<T>(LerConteudo());
        }

        /// <summary>
        /// O evento de um envelope PacoteEvento como T; um conteúdo fora desse envelope é o próprio
        /// evento.
        /// </summary>
        public T GetConteudoEvento<T>()
        {
            return Converter<T>(Desembrulhar<T>(LerConteudo(), "Evento"));
        }

        /// <summary>
        /// A função da mensagem pelo nome, pela descrição ou pelo número do membro de T. Sem a
        /// propriedade Funcao, dá o valor padrão de T; um texto que não é de nenhum membro lança
        /// ArgumentException.
        /// </summary>
        public T GetFuncao<T>() where T : struct
        {
            if (string.IsNullOrWhiteSpace(funcao))
                return default(T);

            foreach (var campo in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var descricao = campo.GetCustomAttribute<DescriptionAttribute>();
                if (descricao != null && string.Equals(descricao.Description, funcao.Trim(), StringComparison.OrdinalIgnoreCase))
                    return (T)campo.GetValue(null);
            }
            return (T)Enum.Parse(typeof(T), funcao.Trim(), true);
        }

        public override string ToString()
        {
            return conteudo;
        }

        #endregion

        #region Métodos privados

        private JToken LerConteudo()
        {
            return string.IsNullOrWhiteSpace(conteudo) ? null : JToken.Parse(conteudo);
        }

        /// <summary>
        /// Tira o valor do campo do envelope, salvo quando o próprio T tem um campo com esse nome.
        /// </summary>
        private static JToken Desembrulhar<T>(JToken token, string campo)
        {
            var envelope = (token as JObject)?.Property(campo, StringComparison.OrdinalIgnoreCase);
            if (envelope == null)
                return token;

            var contrato = serializador.ContractResolver.ResolveContract(typeof(T)) as JsonObjectContract;
            if (contrato != null && contrato.Properties.GetClosestMatchProperty(campo) != null)
                return token;
            return envelope.Value;
        }

        private static T Converter<T>(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
                return default(T);

            var lista = serializador.ContractResolver.ResolveContract(typeof(T)) is JsonArrayContract;
            if ((token.Type == JTokenType.Array) != lista && (token.Type == JTokenType.Array || token.Type == JTokenType.Object))
                return default(T);

            return token.ToObject<T>(serializador);
        }

        #endregion
    }
}
