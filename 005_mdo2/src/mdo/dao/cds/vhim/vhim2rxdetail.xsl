<?xml version="1.0" encoding="utf-8"?>
<!-- The CDS parser of an outpatient prescription's detail: the VHIM record (after the Evaluator's transforms) as
     text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text"/>
  <xsl:template match="/*">
    <xsl:for-each select="prescription">
      <xsl:value-of select="concat(drugName, ': ', sig, '. Verified: ', verified, '. Refills remaining: ',
        numberOfRefillsRemaining, '. Cost of fill: ', costFill, '.')"/>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
