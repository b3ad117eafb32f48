using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the vehicle alarms to VEICULOS_ALARMES. The odometer is split in HODOMETRO
    /// (Hodometro1) and HODOMETRO_SOBRA (Hodometro2).
    /// </summary>
    public class VeiculosAlarmesMap : EntityTypeConfiguration<VeiculoAlarme>
    {
        public VeiculosAlarmesMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Status is one fixed character but not required, unlike Processado and
            // AguardoHistorico, which must be set on every insert.
            this.Property(t => t.Status).IsFixedLength().HasMaxLength(1);
            // Endereco, Bairro, Cidade, Mensagem, EventoRelacaoOS, CodigoOS and Motorista are
            // capped at 64 characters. A longer value fails validation, so trim it before
            // assigning.
            this.Property(t => t.Endereco).HasMaxLength(64);
            this.Property(t => t.Bairro).HasMaxLength(64);
            this.Property(t => t.Cidade).HasMaxLength(64);
            this.Property(t => t.Mensagem).HasMaxLength(64);
            this.Property(t => t.EventoRelacaoOS).HasMaxLength(64);
            this.Property(t => t.CodigoOS).HasMaxLength(64);
            this.Property(t => t.Processado).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.AguardoHistorico).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Motorista).HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("VEICULOS_ALARMES", "Firebird");
            // Codigo is an identity column; EF omits it from inserts and reads the generated value
            // back into the entity.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoAVL).HasColumnName("CODIGOAVL");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            // CODIGOALARMEEVENTO is also the foreign key of the required AlarmesEventos link
            // below, so every alarm must reference an existing event.
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGOALARMEEVENTO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGOUSUARIO");
            this.Property(t => t.DataHoraAlarme).HasColumnName("DATAHORA_ALARME");
            this.Property(t => t.DataHoraTermino).HasColumnName("DATAHORA_TERMINO");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            this.Property(t => t.Status).HasColumnName("STATUS");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.SinalGPS).HasColumnName("SINALGPS");
            this.Property(t => t.Direcao).HasColumnName("DIRECAO");
            this.Property(t => t.NivelAcesso).HasColumnName("NIVELACESSO");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.Bairro).HasColumnName("BAIRRO");
            this.Property(t => t.Cidade).HasColumnName("CIDADE");
            this.Property(t => t.UF).HasColumnName("UF");
            this.Property(t => t.Mensagem).HasColumnName("MENSAGEM");
            this.Property(t => t.RegraOrigem).HasColumnName("REGRA_ORIGEM");
            this.Property(t => t.EventoRelacaoDataHora).HasColumnName("EVENTORELACAO_DATAHORA");
            this.Property(t => t.EventoRelacaoLatitude).HasColumnName("EVENTORELACAO_LATITUDE");
            this.Property(t => t.EventoRelacaoLongitude).HasColumnName("EVENTORELACAO_LONGITUDE");
            this.Property(t => t.CodigoInconformPacMan).HasColumnName("CODIGOINCONFORMPACMAN");
            this.Property(t => t.EventoRelacaoOS).HasColumnName("EVENTORELACAO_OS");
            this.Property(t => t.CodigoOS).HasColumnName("CODIGO_OS");
            this.Property(t => t.CodigoSetorCumprimento).HasColumnName("CODIGOSETORCUMPRIMENTO");
            this.Property(t => t.TipoAtraso).HasColumnName("TIPOATRASO");
            this.Property(t => t.Processado).HasColumnName("PROCESSADO");
            this.Property(t => t.AguardoHistorico).HasColumnName("AGUARDO_HISTORICO");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            this.Property(t => t.CodigoLinha).HasColumnName("CODIGOLINHA");
            this.Property(t => t.CodigoRegistroTerminal).HasColumnName("CODIGOREGISTROTERMINAL");
            this.Property(t => t.CodigoAlarmesJustificativas).HasColumnName("CODIGOALARMESJUSTIFICATIVAS");
            this.Property(t => t.CodigoAlarmePai).HasColumnName("CODIGO_ALARME_PAI");
            this.Property(t => t.Motorista).HasColumnName("MOTORISTA");
            // The odometer is stored across two columns; writing only one of them leaves the pair
            // out of step.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            // EF sends these column names verbatim, so CODIGOREGISTROTERMINAL_OCORRENC and the
            // other long names must match the database spelling exactly.
            this.Property(t => t.CodigoRegistroTerminalOcorrenc).HasColumnName("CODIGOREGISTROTERMINAL_OCORRENC");
            this.Property(t => t.CodigoJustificativaInvalidacao).HasColumnName("CODIGOJUSTIFICATIVAINVALIDACAO");
            this.Property(t => t.CodigoJustificativaTabVertical).HasColumnName("CODIGOJUSTIFICATIVATABVERTICAL");
            this.Property(t => t.DataHoraFim).HasColumnName("DATAHORA_FIM");
            this.Property(t => t.Estornado).HasColumnName("ESTORNADO");
            this.Property(t => t.CodigoAlarmeOrigem).HasColumnName("CODIGO_ALARME_ORIGEM");
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            // The property IdentificadorDispositivoEvento is stored in IDENTIFICADOR_DE; search
            // the database by that column name.
            this.Property(t => t.IdentificadorDispositivoEvento).HasColumnName("IDENTIFICADOR_DE");

            // Relationships
            this.HasRequired(t => t.AlarmesEventos)
                .WithMany(t => t.VeiculosAlarmes)
                .HasForeignKey(d => d.CodigoAlarmeEvento);
        }
    }
}
