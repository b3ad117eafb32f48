/*
 * Configures how Entity Framework 6 stores VeiculoAlarme rows in the VEICULOS_ALARMES table of the
 * Firebird schema. The constructor first sets the key and the length and required rules, then
 * binds each property to its column, and finally declares two required foreign-key links, one to
 * the alarm event and one to the company. EF6 returns the same property configuration each time
 * Property is called for a member, so the length rules set early and the column names set later
 * combine on one property.
 */
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosAlarmesMap : EntityTypeConfiguration<VeiculoAlarme>
    {
        public VeiculosAlarmesMap()
        {
            // Codigo is the key and is generated by the store, so new alarms are inserted without
            // it and EF fills it in from the database after SaveChanges.
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Status, Processado and AguardoHistorico are single-character fixed-length columns,
            // and with EF validation on, a value longer than one character fails before the save.
            Property(t => t.Status).IsFixedLength().HasMaxLength(1);
            // Each 64 is a maximum character length that EF uses when validating values and when
            // generating the schema, so longer text raises a validation error on save rather than
            // being cut.
            Property(t => t.Endereco).HasMaxLength(64);
            Property(t => t.Bairro).HasMaxLength(64);
            Property(t => t.Cidade).HasMaxLength(64);
            Property(t => t.Mensagem).HasMaxLength(64);
            Property(t => t.EventoRelacaoOS).HasMaxLength(64);
            Property(t => t.CodigoOS).HasMaxLength(64);
            // Processado and AguardoHistorico are also required, so a null in either is rejected
            // by EF validation instead of being sent as NULL.
            Property(t => t.Processado).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.AguardoHistorico).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.Motorista).HasMaxLength(64);

            // Table & Column Mappings
            ToTable("VEICULOS_ALARMES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.CodigoAVL).HasColumnName("CODIGOAVL");
            Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGOALARMEEVENTO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            Property(t => t.DataHoraTermino).HasColumnName("DATAHORA_TERMINO");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            Property(t => t.Status).HasColumnName("STATUS");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            Property(t => t.SinalGPS).HasColumnName("SINALGPS");
            Property(t => t.Direcao).HasColumnName("DIRECAO");
            Property(t => t.NivelAcesso).HasColumnName("NIVELACESSO");
            Property(t => t.Endereco).HasColumnName("ENDERECO");
            Property(t => t.Bairro).HasColumnName("BAIRRO");
            Property(t => t.Cidade).HasColumnName("CIDADE");
            Property(t => t.UF).HasColumnName("UF");
            Property(t => t.Mensagem).HasColumnName("MENSAGEM");
            Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            Property(t => t.EventoRelacaoDataHora).HasColumnName("EVENTORELACAO_DATAHORA");
            Property(t => t.EventoRelacaoLatitude).HasColumnName("EVENTORELACAO_LATITUDE");
            Property(t => t.EventoRelacaoLongitude).HasColumnName("EVENTORELACAO_LONGITUDE");
            Property(t => t.CodigoInconformPacMan).HasColumnName("CODIGOINCONFORMPACMAN");
            Property(t => t.EventoRelacaoOS).HasColumnName("EVENTORELACAO_OS");
            Property(t => t.CodigoOS).HasColumnName("CODIGO_OS");
            Property(t => t.CodigoSetorCumprimento).HasColumnName("CODIGOSETORCUMPRIMENTO");
            Property(t => t.TipoAtraso).HasColumnName("TIPOATRASO");
            Property(t => t.Processado).HasColumnName("PROCESSADO");
            Property(t => t.AguardoHistorico).HasColumnName("AGUARDO_HISTORICO");
            Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            Property(t => t.CodigoRegistroTerminal).HasColumnName("CODIGOREGISTROTERMINAL");
            Property(t => t.CodigoAlarmesJustificativas).HasColumnName("CODIGOALARMESJUSTIFICATIVAS");
            Property(t => t.CodigoAlarmePai).HasColumnName("CODIGO_ALARME_PAI");
            Property(t => t.Motorista).HasColumnName("MOTORISTA");
            // The two odometer properties map to differently named columns: Hodometro1 reads
            // HODOMETRO and Hodometro2 reads HODOMETRO_SOBRA, so a rename on either side must keep
            // this pairing.
            Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            Property(t => t.CodigoRegistroTerminalOcorrenc).HasColumnName("CODIGOREGISTROTERMINAL_OCORRENC");
            Property(t => t.CodigoJustificativaInvalidacao).HasColumnName("CODIGOJUSTIFICATIVAINVALIDACAO");
            Property(t => t.CodigoJustificativaTabVertical).HasColumnName("CODIGOJUSTIFICATIVATABVERTICAL");
            Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            Property(t => t.Estornado).HasColumnName("ESTORNADO");
            Property(t => t.CodigoAlarmeOrigem).HasColumnName("CODIGO_ALARME_ORIGEM");
            Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            Property(t => t.IdentificadorDispositivoEvento).HasColumnName("IDENTIFICADOR_DE");

            // Relationships
            HasRequired(t => t.AlarmesEventos)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoAlarmeEvento);
            // Like the alarm-event link just above, which uses CodigoAlarmeEvento, the company
            // link is required: every alarm needs a CodigoEmpresa, and Include on either
            // navigation can use an inner join, so an alarm whose key has no match is left out.
            HasRequired(t => t.Empresa)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoEmpresa);

        }
    }
}
