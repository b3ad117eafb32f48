// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Contexto.Comum.Dados.BD { }
namespace Contexto.Comum.Filtros { }
namespace Contexto.VeiculosGenerico.Consultas { }
namespace Contexto.VeiculosGenerico.Dados.BD { }
namespace Dominio.Comum.Excecoes { }
namespace Dominio.Geral.Contratos { }
namespace Dominio.Geral.Utilidades { }
namespace Dominio.ObjetosDeValor { }
namespace Dominio.ObjetosDeValor.Embarcador.ConsultaVeiculoGestaoPatio { }
namespace Dominio.ObjetosDeValor.Embarcador.GrupoPessoas { }
namespace Dominio.VeiculosGenerico.Especificacao.Consultas { }
namespace Dominio.VeiculosGenerico.ObjetoValor.Tags { }
namespace InfraEstrutura.DadosBD.ADO { }
namespace InfraEstrutura.DadosBD.EntityFramework { }
namespace InfraEstrutura.Geral.Controlador { }
namespace InfraEstrutura.Geral.Utilidades { }
