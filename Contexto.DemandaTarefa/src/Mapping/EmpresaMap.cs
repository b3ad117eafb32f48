/*
 * Configures how Entity Framework stores the Empresa entity. Codigo is the database-generated key,
 * the string properties get length and fixed-width limits, and the entity goes to the table
 * EMPRESAS in schema Firebird, with an explicit column name for each property. The constructor
 * only records settings, and they take effect when this configuration is added to a model builder.
 * Repeated calls for one property, such as Descricao's length and later its column name, build up
 * a single property configuration, so the order of the two blocks of calls does not matter. No
 * relationships are declared here.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    /// <summary>
    /// Maps the company row of this context to EMPRESAS.
    /// </summary>
    public class EmpresaMap : EntityTypeConfiguration<Empresa>
    {
        /// <summary>
        /// All settings live in this constructor. A property of Empresa with no HasColumnName call
        /// below would map by convention to a column named after the property itself.
        /// </summary>
        public EmpresaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Descricao and RazaoSocial allow up to 250 characters. With validation on save
            // enabled, as it is by default, a longer value raises a validation error instead of
            // being cut.
            this.Property(t => t.Descricao)
                .HasMaxLength(250);

            this.Property(t => t.RazaoSocial)
                .HasMaxLength(250);

            // CNPJ is limited to 20 characters and is not fixed-width, so a shorter value is kept
            // as written and not padded.
            this.Property(t => t.CNPJ)
                .HasMaxLength(20);

            // The street, district, city and complement fields share a 64-character limit.
            // EnderecoNumero gets no limit here and is only given a column name below.
            this.Property(t => t.EnderecoRua)
                .HasMaxLength(64);

            this.Property(t => t.EnderecoBairro)
                .HasMaxLength(64);

            this.Property(t => t.EnderecoCidade)
                .HasMaxLength(64);

            // EnderecoCep allows at most 10 characters.
            this.Property(t => t.EnderecoCep)
                .HasMaxLength(10);

            // Ativa follows the flag pattern used throughout this map: required, fixed-width and
            // exactly one character. A null value fails validation before any insert or update is
            // sent.
            this.Property(t => t.Ativa)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // EnderecoUf is fixed at two characters but not required, so null is accepted. A
            // one-character value can be read back padded to two characters.
            this.Property(t => t.EnderecoUf)
                .IsFixedLength()
                .HasMaxLength(2);

            this.Property(t => t.EnderecoComplemento)
                .HasMaxLength(64);

            // Apagado uses the same required one-character flag rules as Ativa.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Apelido)
                .HasMaxLength(20);

            // TipoEmpresa is required and fixed-width like the flags, but it holds two characters
            // instead of one.
            this.Property(t => t.TipoEmpresa)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(2);

            // Visibilidade is another required one-character fixed-width value.
            this.Property(t => t.Visibilidade)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // The three alarm-level strings are each limited to 64 characters and may be null.
            this.Property(t => t.AlarmeNivelAlto)
                .HasMaxLength(64);

            this.Property(t => t.AlarmeNivelMedio)
                .HasMaxLength(64);

            this.Property(t => t.AlarmeNivelBaixo)
                .HasMaxLength(64);

            // ChaveGoogle allows 3072 characters, the largest limit in this mapping.
            this.Property(t => t.ChaveGoogle)
                .HasMaxLength(3072);

            this.Property(t => t.LogoTipoFormato)
                .HasMaxLength(64);

            // UsarDataSul is a required one-character flag. The four related strings that follow
            // stay optional whatever the flag holds.
            this.Property(t => t.UsarDataSul)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // These four optional strings are limited to 250, 128, 250 and 250 characters in that
            // order.
            this.Property(t => t.NomeUsuarioDataSul)
                .HasMaxLength(250);

            this.Property(t => t.SenhaDataSul)
                .HasMaxLength(128);

            this.Property(t => t.ChaveDataSul)
                .HasMaxLength(250);

            this.Property(t => t.NamespaceDatasul)
                .HasMaxLength(250);

            // MapaInicial allows at most 10 characters.
            this.Property(t => t.MapaInicial)
                .HasMaxLength(10);

            // UsarAniel and UtilizaGrupoCg below both follow the required one-character flag
            // rules.
            this.Property(t => t.UsarAniel)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.UtilizaGrupoCg)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Senha, Email and ServidorEmail are optional and limited to 64 characters. PortaEmail
            // gets no setting apart from its column name.
            this.Property(t => t.Senha)
                .HasMaxLength(64);

            this.Property(t => t.Email)
                .HasMaxLength(64);

            this.Property(t => t.ServidorEmail)
                .HasMaxLength(64);

            // AutenticacaoEmail and SSL are required one-character flags, while UsuarioEmail,
            // SenhaEmail and MetodoSSL are optional 64-character strings.
            this.Property(t => t.AutenticacaoEmail)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.UsuarioEmail)
                .HasMaxLength(64);

            this.Property(t => t.SenhaEmail)
                .HasMaxLength(64);

            this.Property(t => t.SSL)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.MetodoSSL)
                .HasMaxLength(64);

            // UsarChrome is required, fixed-width and one character long.
            this.Property(t => t.UsarChrome)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // SinoticoVisibilidadeDIFF is the last required flag. The two SinoticoDetalhes
            // properties receive only column names.
            this.Property(t => t.SinoticoVisibilidadeDIFF)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("EMPRESAS", "Firebird");
            // Column names are given one by one because most of them differ from the property
            // names. For example, EnderecoRua maps to ENDERECO_RUA and LogoTipoFormato to
            // LOGOTIPO_FORMATO.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.RazaoSocial).HasColumnName("RAZAOSOCIAL");
            this.Property(t => t.CNPJ).HasColumnName("CNPJ");
            this.Property(t => t.EnderecoRua).HasColumnName("ENDERECO_RUA");
            // EnderecoNumero is configured only here, so its nullability and size come from the
            // conventions for its CLR type.
            this.Property(t => t.EnderecoNumero).HasColumnName("ENDERECO_NUMERO");
            this.Property(t => t.EnderecoBairro).HasColumnName("ENDERECO_BAIRRO");
            this.Property(t => t.EnderecoCidade).HasColumnName("ENDERECO_CIDADE");
            this.Property(t => t.EnderecoCep).HasColumnName("ENDERECO_CEP");
            this.Property(t => t.Ativa).HasColumnName("ATIVA");
            this.Property(t => t.EnderecoUf).HasColumnName("ENDERECO_UF");
            this.Property(t => t.EnderecoComplemento).HasColumnName("ENDERECO_COMPLEMENTO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Apelido).HasColumnName("APELIDO");
            this.Property(t => t.TipoEmpresa).HasColumnName("TIPOEMPRESA");
            // CodigoInstancia is mapped as a plain column, since this map declares no relationship
            // on it.
            this.Property(t => t.CodigoInstancia).HasColumnName("CODIGOINSTANCIA");
            this.Property(t => t.Visibilidade).HasColumnName("VISIBILIDADE");
            this.Property(t => t.AlarmeNivelAlto).HasColumnName("ALARMENIVELALTO");
            this.Property(t => t.AlarmeNivelMedio).HasColumnName("ALARMENIVELMEDIO");
            this.Property(t => t.AlarmeNivelBaixo).HasColumnName("ALARMENIVELBAIXO");
            this.Property(t => t.ChaveGoogle).HasColumnName("CHAVEGOOGLE");
            this.Property(t => t.LogoTipoFormato).HasColumnName("LOGOTIPO_FORMATO");
            this.Property(t => t.UsarDataSul).HasColumnName("USAR_DATASUL");
            this.Property(t => t.NomeUsuarioDataSul).HasColumnName("NOME_USUARIO_DATASUL");
            this.Property(t => t.SenhaDataSul).HasColumnName("SENHA_DATASUL");
            this.Property(t => t.ChaveDataSul).HasColumnName("CHAVE_DATASUL");
            this.Property(t => t.NamespaceDatasul).HasColumnName("NAMESPACE_DATASUL");
            // CidadePadrao and the four compression levels that follow have no facets set in this
            // file apart from their column names.
            this.Property(t => t.CidadePadrao).HasColumnName("CIDADE_PADRAO");
            this.Property(t => t.MapaInicial).HasColumnName("MAPA_INICIAL");
            this.Property(t => t.CompressaoNivel1).HasColumnName("COMPRESSAO_NIVEL1");
            this.Property(t => t.CompressaoNivel2).HasColumnName("COMPRESSAO_NIVEL2");
            this.Property(t => t.CompressaoNivel3).HasColumnName("COMPRESSAO_NIVEL3");
            this.Property(t => t.CompressaoNivel4).HasColumnName("COMPRESSAO_NIVEL4");
            this.Property(t => t.UsarAniel).HasColumnName("USAR_ANIEL");
            this.Property(t => t.UtilizaGrupoCg).HasColumnName("UTILIZA_GRUPO_CG");
            this.Property(t => t.Senha).HasColumnName("SENHA");
            this.Property(t => t.Email).HasColumnName("EMAIL");
            this.Property(t => t.ServidorEmail).HasColumnName("SERVIDOR_EMAIL");
            // PortaEmail takes its type and nullability from the property declaration alone.
            this.Property(t => t.PortaEmail).HasColumnName("PORTA_EMAIL");
            this.Property(t => t.AutenticacaoEmail).HasColumnName("AUTENTICACAO_EMAIL");
            this.Property(t => t.UsuarioEmail).HasColumnName("USUARIO_EMAIL");
            this.Property(t => t.SenhaEmail).HasColumnName("SENHA_EMAIL");
            this.Property(t => t.SSL).HasColumnName("SSL");
            this.Property(t => t.MetodoSSL).HasColumnName("METODO_SSL");
            // None of the Bus properties from here down has a length or required rule in this map.
            // Each one is bound only to its column.
            this.Property(t => t.BusTerminalSaida).HasColumnName("BUS_TERMINAL_SAIDA");
            this.Property(t => t.BusCompressaoEntlinhaAtiva).HasColumnName("BUS_COMPRESSAO_ENTLINHA_ATIVA");
            this.Property(t => t.BusCompressaoEntlinhaInativa).HasColumnName("BUS_COMPRESSAO_ENTLINHA_INATIVA");
            this.Property(t => t.BusCompressaoSaida).HasColumnName("BUS_COMPRESSAO_SAIDA");
            this.Property(t => t.BusItinerarioSaida).HasColumnName("BUS_ITINERARIO_SAIDA");
            this.Property(t => t.BusItinerarioDistancia).HasColumnName("BUS_ITINERARIO_DISTANCIA");
            this.Property(t => t.BusComboioTolerTempo).HasColumnName("BUS_COMBOIO_TOLER_TEMPO");
            this.Property(t => t.BusComboioTolerDistanciaMet).HasColumnName("BUS_COMBOIO_TOLER_DISTANCIA_MET");
            this.Property(t => t.BusHoraDelLinhasFinalizadas).HasColumnName("BUS_HORA_DEL_LINHAS_FINALIZADAS");
            this.Property(t => t.BusPercentualCalcPrevisao).HasColumnName("BUS_PERCENTUAL_CALC_PREVISAO");
            this.Property(t => t.BusItinerarioEntrada).HasColumnName("BUS_ITINERARIO_ENTRADA");
            this.Property(t => t.UsarChrome).HasColumnName("USAR_CHROME");
            this.Property(t => t.BusPrevisaoDeltaChegadaAD).HasColumnName("BUS_PREVISAO_DELTA_CHEGADA_AD");
            this.Property(t => t.BusPrevisaoDeltaChegadaAT).HasColumnName("BUS_PREVISAO_DELTA_CHEGADA_AT");
            this.Property(t => t.BusTolerDeltaChegAtrasada).HasColumnName("BUS_TOLER_DELTA_CHEG_ATRASADA");
            this.Property(t => t.BusTolerDeltaSaidaAtrasada).HasColumnName("BUS_TOLER_DELTA_SAIDA_ATRASADA");
            this.Property(t => t.BusTolerDeltaSaidaAdiantada).HasColumnName("BUS_TOLER_DELTA_SAIDA_ADIANTADA");
            this.Property(t => t.BusTolerDeltaChegAdiantada).HasColumnName("BUS_TOLER_DELTA_CHEG_ADIANTADA");
            this.Property(t => t.BusToleranciaChegAtrasada).HasColumnName("BUS_TOLERANCIA_CHEG_ATRASADA");
            this.Property(t => t.BusToleranciaSaidaAdiantada).HasColumnName("BUS_TOLERANCIA_SAIDA_ADIANTADA");
            this.Property(t => t.BusToleranciaSaidaAtrasada).HasColumnName("BUS_TOLERANCIA_SAIDA_ATRASADA");
            this.Property(t => t.BusToleranciaChegAdiantada).HasColumnName("BUS_TOLERANCIA_CHEG_ADIANTADA");
            // Only the column name is set here. The required one-character rule for this flag was
            // configured earlier in the constructor.
            this.Property(t => t.SinoticoVisibilidadeDIFF).HasColumnName("SINOTICO_VISIBILIDADE_DIFF");
            this.Property(t => t.SinoticoDetalhesTempo).HasColumnName("SINOTICO_DETALHES_TEMPO");
            this.Property(t => t.SinoticoDetalhesDistancia).HasColumnName("SINOTICO_DETALHES_DISTANCIA");
            // The underscore in the property name does not affect the column, which is named in
            // full in this call.
            this.Property(t => t.BusTempoIniciaFcvSegundo_RT).HasColumnName("BUS_TEMPO_INICIA_FCV_SEGUNDO_RT");
        }
    }
}
