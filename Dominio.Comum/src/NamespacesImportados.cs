// Namespaces do Dominio.Comum que arquivos de outros projetos importam (using) sem usar nada deles:
// declarados aqui, sem tipos, para que esses using compilem.
namespace Dominio.Comum.Atendimento { }
namespace Dominio.Comum.Configuracoes { }
namespace Dominio.Comum.Consts { }
namespace Dominio.Comum.Contratos.Servicos { }
namespace Dominio.Comum.Dadoslog { }
namespace Dominio.Comum.EntidadesProxy { }
namespace Dominio.Comum.Especificacao.Usuarios { }
namespace Dominio.Comum.Eventos { }
namespace Dominio.Comum.Excecoes { }
namespace Dominio.Comum.Excecoes.Handlers { }
namespace Dominio.Comum.Exceptions { }
namespace Dominio.Comum.Extensoes { }
namespace Dominio.Comum.FabricaDependencia { }
namespace Dominio.Comum.Helper { }
namespace Dominio.Comum.Interfaces { }
namespace Dominio.Comum.Interfaces.Dados { }
namespace Dominio.Comum.Metodos { }
namespace Dominio.Comum.ModulosSistema.EntidadesOpcoes { }
namespace Dominio.Comum.ObjetosValor { }
namespace Dominio.Comum.Parametros { }
namespace Dominio.Comum.Resource { }
namespace Dominio.Comum.ServicoDados { }
namespace Dominio.Comum.Servicos.Util { }
namespace Dominio.Comum.Util.CSV { }
namespace Dominio.Comum.Utils { }
