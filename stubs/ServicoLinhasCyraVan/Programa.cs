// Stand-in for the CyraVan line service (the outside WCF server "ServicoLinhas" that CyraVan's
// WCFProxy calls, which cannot be had here). It hosts the same contract, IServicoLinhas, with Mono's
// ServiceHost and BasicHttpBinding and answers from the state ServicoLinhas keeps in memory.
// Arguments: [address, default http://127.0.0.1:10101/ServicoLinhas] [Firebird connection string].
using System;
using System.ServiceModel;
using System.Threading;
using Rastreamento.CyraVan.ServicoLinhas;

namespace ServicoLinhasCyraVan
{
    public static class Programa
    {
        private const string EnderecoPadrao = "http://127.0.0.1:10101/ServicoLinhas";
        private const string ConexaoPadrao = "DataSource=127.0.0.1;Port=3050;Database=/var/lib/firebird/3.0/data/enterprise.fdb;User=SYSDBA;Password=masterkey;Charset=UTF8;Dialect=3";

        public static void Main(string[] args)
        {
            var endereco = new Uri(args.Length > 0 ? args[0] : EnderecoPadrao);
            var servico = new ServicoLinhas(new LeitorLinhas(args.Length > 1 ? args[1] : ConexaoPadrao));
            servico.Iniciar();

            var binding = new BasicHttpBinding();
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.HostNameComparisonMode = HostNameComparisonMode.Exact;

            var host = new ServiceHost(servico, endereco);
            host.AddServiceEndpoint(typeof(IServicoLinhas), binding, "");
            host.Open();
            Console.WriteLine("ServicoLinhas (CyraVan): {0}", endereco);

            var fim = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; fim.Set(); };
            fim.WaitOne();
            host.Close();
        }
    }
}
