/*
 * Wraps typed content with a key and target registration ids, offering the content as JSON and its
 * Guid as a pass-through property.
 */
using InfraEstrutura.Gcm;
using Newtonsoft.Json;
using System;

namespace InfraEstrutura.ObjetoValor
{
    public class MensagemGcm<T> : IMensagemGcm where T : IConteudoGcm
    {
        public MensagemGcm(string key)
        {
            Key = key;
        }

        public MensagemGcm(T conteudo, string key, params string[] registrationId)
        {
            Conteudo = conteudo;
            // Every message built with this constructor gets a fresh Guid, replacing any Guid the
            // content already carried.
            Conteudo.Guid = System.Guid.NewGuid().ToString();
            this.registrationId = registrationId;
            Key = key;
        }

        public T Conteudo { get; set; }
        public string[] registrationId { get; set; }
        public string Key { get; set; }

        public string GetConteudo()
        {
            return Conteudo.ToJson();
        }


        /// <summary>
        /// Reads and writes Conteudo.Guid directly and keeps no copy of its own.
        /// </summary>
        public string Guid
        {
            get { return Conteudo.Guid; }
            set { Conteudo.Guid = value; }
        }
    }
}
