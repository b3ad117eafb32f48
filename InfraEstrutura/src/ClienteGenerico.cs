/*
 * Wraps HttpClient so callers can fetch, query, send and delete JSON objects on one remote service
 * by relative action names and get plain results back. Every public call builds a relative request
 * through Request or GetToken, sends it through a private helper that blocks on the task and turns
 * most exceptions into a synthetic 400 response, then deserializes the body with the shared Web
 * API JSON formatter. GETs share one lazily built client that asks for JSON, while POST, PUT and
 * DELETE share a second lazily built client. Both clients reuse the base address and minute
 * timeout fixed in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Linq.Expressions;
using System.Data.Services.Client;
using System.Configuration;
using System.Diagnostics;

namespace InfraEstrutura
{
    #region Componente HTTP
    public class ClienteGenerico : Geral.IClienteGenerico, IDisposable
    {
        private HttpClient _clientGet = null;
        private HttpClient _clientPost = null;
        /// <summary>
        /// The hosting Web API's JSON formatter, so bodies are written and read with the same
        /// serializer settings as the rest of the application.
        /// </summary>
        private readonly System.Net.Http.Formatting.JsonMediaTypeFormatter json = null;
        private readonly MediaTypeFormatter[] jsonArray = null;

        private readonly string _baseAddress;
        private readonly int timeout = 0;

        public ClienteGenerico(string baseAddress)
        {
            if (string.IsNullOrEmpty(baseAddress))
            {
                baseAddress = string.Empty;
                Logger.Error(new Exception("Não tem URL definida para a requisição"));
            }

            if (!baseAddress.EndsWith("/"))
                baseAddress += "/";

            _baseAddress = baseAddress;

            // Formatter
            json = System.Web.Http.GlobalConfiguration.Configuration.Formatters.JsonFormatter;
            jsonArray = new MediaTypeFormatter[] { json };

            // A missing or non-numeric setting leaves timeout at 0, so both clients keep
            // HttpClient's default timeout. A value of "5" gives them a five-minute timeout.
            Int32.TryParse(ConfigurationManager.AppSettings["TempoMinutosTimeoutApresentacao"], out timeout);
            
        }

        /// <summary>
        /// Created on first access and reused afterwards. Unlike ClientPost, it replaces the Accept
        /// headers so every GET asks for application/json.
        /// </summary>
        public HttpClient ClientGet
        {
            get
            {
                if (_clientGet == null)
                {
                    _clientGet = new HttpClient();
                    _clientGet.BaseAddress = new Uri(this._baseAddress);

                    if (timeout > 0)
                        _clientGet.Timeout = new TimeSpan(0, timeout, 0);
                    
                    _clientGet.DefaultRequestHeaders.Accept.Clear();                    
                    _clientGet.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                }
                    

                return _clientGet;
            }
        }

        public HttpClient ClientPost
        {
            get
            {
                if (_clientPost == null)
                {
                    _clientPost = new HttpClient();
                    if (timeout > 0)
                        _clientPost.Timeout = new TimeSpan(0, timeout, 0);
                    _clientPost.BaseAddress = new Uri(this._baseAddress);
                }
                return _clientPost;
            }
        }

        /// <summary>
        /// Chamada para o método que será chamado do servidor.
        /// </summary>
        private string Request(string action, Dictionary<string, string> parameters)
        {
            // Builds "action?k1=v1&k2=v2&accessToken=..." in dictionary order. Values are escaped
            // and keys are not, so {nome: "a b"} becomes "nome=a%20b". A null or empty dictionary
            // returns the action alone, and then no token is added.
            string request = action;

            String dados = String.Empty;
            if (parameters != null && parameters.Count > 0)
            {
                dados = "?";
                parameters.ToList().ForEach(i =>
                {
                    // dados starts as "?", so length 1 means no pair has been written yet and no
                    // "&" is needed.
                    if (dados.Length > 1)
                        dados += "&";

                    dados += i.Key + "=" + Uri.EscapeDataString(i.Value ?? String.Empty);
                });
                // Incrementa token
                dados += GetToken();
            }

            return request + dados;
        }

        private String GetToken(bool add = false)
        {
            // With add set, the result starts "?&", which opens a query string for an action that
            // has none. Without add, it continues an existing query.
            return (add ? "?" : "") + "&accessToken=AdicionarTokenAqui";
        }

        
        /// <summary>
        /// Blocks on the task. Any failure is logged and returned as a 400 response instead of
        /// being thrown, so callers only need to test IsSuccessStatusCode.
        /// </summary>
        private HttpResponseMessage GetAsync(String _request)
        {
            try
            {
                var call = this.ClientGet.GetAsync(_request);
                if (call != null)
                    return call.Result;
                else
                    return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
            catch (InvalidOperationException ex)
            {
                Logger.Error(ex);

                // Logs the base address next to the failing relative URL, because the two are
                // combined into the request that actually failed.
                String request = this.ClientGet != null ? this.ClientGet.BaseAddress.ToJson() : "null";

                Logger.Error(new Exception("Segue url que deu erro: " + _request + ". Base Address " + request));
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
            
        }

        private HttpResponseMessage PutAsync<T>(String _request, T _content)
        {
            try
            {
                return this.ClientPost.PutAsync<T>(_request, _content, json, "application/json").Result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        private HttpResponseMessage PostAsync<T>(String _request, T _content)
        {
            try
            {
                return this.ClientPost.PostAsync<T>(_request, _content, json, "application/json").Result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        private HttpResponseMessage DeleteAsync(String _request) 
        {
            try
            {
                return this.ClientPost.DeleteAsync(_request).Result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new HttpResponseMessage(System.Net.HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Recupera um objeto unico
        /// </summary>
        public T GetObject<T>(string action, Dictionary<string, string> parameters)
        {
            // The request is built outside the try so the catch block can log it.
            var request = Request(action, parameters);
            try
            {
                HttpResponseMessage response = GetAsync(request);
                return response.IsSuccessStatusCode ? response.Content.ReadAsAsync<T>(jsonArray).Result : default(T);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                var st = new StackTrace();
                // Frame 1 is the method that called GetObject, so the warning names the caller
                // rather than GetObject itself.
                Logger.Warning("Verificar Servidor de Dados para o método [" + request + "] stack[" + st.GetFrame(1).GetMethod().Name + "]");

                return default(T);
            }
        }

        /// <summary>
        /// Recupera o conteúdo da resposta como texto
        /// </summary>
        public string GetString(string action, Dictionary<string, string> parameters)
        {
            var request = Request(action, parameters);
            // Has no try/catch. A non-success status makes GetStringAsync fail, and .Result
            // surfaces that as an AggregateException to the caller.
            return this.ClientGet.GetStringAsync(request).Result;
        }

        /// <summary>
        /// Recupera uma lista de Objetos
        /// </summary>
        public IEnumerable<T> GetListaObjeto<T>(string action, Dictionary<string, string> parameters)
        {
            try
            {
                IEnumerable<T> listaSaida = null;
                string request = Request(action, parameters);
                HttpResponseMessage response = GetAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    // Parses the raw string with FromJson instead of the formatter. A non-success
                    // status or any exception yields null rather than an empty list.
                    listaSaida = responseContent.FromJson<IEnumerable<T>>();
                }
                return listaSaida;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Executa Query para Objetos remotamente.
        /// <para>Para entender como utilizar as querys, acessar o serviço e digitar o nome do assembly desejado. Exemplo: http://localhost:8888/Venda</para>
        /// </summary>
        public IEnumerable<T> GetQuery<T>(string action, Expression<Func<T, bool>> predicate, int? skip, int? take, Expression<Func<T, Object>> orderByExpression = null, bool? ascending = null)
        {
            IEnumerable<T> listaSaida = null;
            // DataServiceContext is used only to translate the LINQ expression into an OData URI
            // such as "Venda?$filter=...&$orderby=...&$skip=20&$top=10". The request itself still
            // goes through ClientGet.
            DataServiceContext dsc = new DataServiceContext(this.ClientGet.BaseAddress);
            IQueryable<T> query = dsc.CreateQuery<T>(action);
            
            if (predicate != null)
                query = query.Where(predicate);

            if (orderByExpression != null)
            {
                // A null or false ascending both sort descending, so ascending order requires
                // passing true explicitly.
                if (ascending.HasValue &&  ascending.Value)
                    query = query.OrderBy(orderByExpression);
                else
                    query = query.OrderByDescending(orderByExpression);
            }


            // A skip of 0 is dropped so no "$skip=0" option is emitted.
            if (skip != null && skip != 0)
                query = query.Skip((int)skip);

            if (take != null)
                query = query.Take((int)take);

            // Turns a "()?$" sequence into "?$" so the query options follow the set name directly.
            // When the URI has no "?" at all, the token call opens the query string with "?&".
            string request = ((DataServiceQuery)query).RequestUri.ToString().Replace("()?$", "?$");
            request += GetToken(request.IndexOf("?") == -1);
            // The URI from the context is absolute, so HttpClient sends it as-is instead of
            // combining it with the base address.
            HttpResponseMessage response = GetAsync(request);
            if (response.IsSuccessStatusCode)
                listaSaida = response.Content.ReadAsAsync<IEnumerable<T>>(jsonArray).Result;
            return listaSaida;
        }
        
        /// <summary>
        /// Same query with no paging, so the service decides how many rows to return.
        /// </summary>
        public IEnumerable<T> GetQuery<T>(string action, Expression<Func<T, bool>> predicate, Expression<Func<T, Object>> orderByExpression = null, bool? ascending = null)
        {
            return GetQuery<T>(action, predicate, null, null, orderByExpression, ascending);
        }
        
        /// <summary>
        /// Adiciona novo registro
        /// </summary>
        public T PutObject<T>(string action, Int32 id, T obj)
        {
            // Sends a PUT with obj as JSON. The token is appended with "?", so the action must not
            // already carry a query string.
            var response = PutAsync<T>(action + GetToken(true), obj);
            return response.IsSuccessStatusCode ? response.Content.ReadAsAsync<T>(jsonArray).Result : default(T);
        }

        /// <summary>
        /// Atualiza registro
        /// </summary>
        public T PostObject<T>(string action, T obj)
        {
            // Sends a POST with obj serialized through the shared formatter. A failed call returns
            // default(T), so a null result can mean either an error or an empty reply.
            var response = PostAsync<T>(action + GetToken(true), obj);
            return response.IsSuccessStatusCode ? response.Content.ReadAsAsync<T>(jsonArray).Result : default(T);
        }

        /// <summary>
        /// Exclui registro
        /// </summary>
        public T DeleteObject<T>(string action, Int32 id)
        {
            // The record is named by its id, e.g. "action?id=7&accessToken=...".
            var request = Request(action, new Dictionary<string, string> { { "id", id.ToString() } });
            var response = DeleteAsync(request);
            return response.IsSuccessStatusCode ? response.Content.ReadAsAsync<T>(jsonArray).Result : default(T);
        }


        /// <summary>
        /// Recupera um objeto unico
        /// </summary>
        public string GetObject<T>(string action, T objeto, Dictionary<string, string> parameters = null)
        {
            // Without parameters no token is added, because the raw action is posted as given.
            if (parameters != null)
                action = Request(action, parameters);

            HttpResponseMessage response = PostAsync(action, objeto);
            // Reads the body as a string with the default formatters, not the shared JSON
            // formatter.
            return (response.IsSuccessStatusCode) ? response.Content.ReadAsAsync<string>().Result : null;
        }


        /// <summary>
        /// Gera a requisição de POST para o Método informado
        /// </summary>
        public T PostObject<T, K>(string action, K obj)
        {
            // The sent type K and the returned type T differ, so the request and response shapes
            // can be different classes.
            var response = PostAsync<K>(action + GetToken(true), obj);
            return response.IsSuccessStatusCode ? response.Content.ReadAsAsync<T>(jsonArray).Result : default(T);
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running later, since cleanup has already been done through
            // Dispose(true).
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {

        }

        ~ClienteGenerico()
        {
            // Passes false so an override can skip managed objects, which may already have been
            // finalized.
            Dispose(false);
        }
    }
    #endregion
}
