// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Area.VeiculosGenerico.Hubs { }
namespace Area.VeiculosGenerico.Util { }
namespace Dominio.VeiculosGenerico.Dados.Permissoes { }
namespace Dominio.VeiculosGenerico.Entidades { }
namespace Dominio.VeiculosGenerico.Especificacao.Comadas { }
namespace Dominio.VeiculosGenerico.Especificacao.HistoricoVeiculoPeriodicoSensor { }
namespace Dominio.Comum.Especificacao.Usuarios { }
