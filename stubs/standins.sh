#!/usr/bin/env bash
# Starts and stops the stand-ins used here in place of what can't be had: a SoftHSM2 token with a
# test CA (for the USB token and the CA's PKI) and one small server on 127.0.0.1 (for the update
# server, the CA's FrontendWS web service, its OCSP responder and its CA-issuer address).
#   standins.sh start   make a new token and CA in .run/, start the server
#   standins.sh stop    stop the server
#   standins.sh test    build everything, start the stand-ins, run every test, stop them
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/.run"
PORT=5080
USER_PIN=12345678
SO_PIN=87654321
export SOFTHSM2_CONF="$RUN/softhsm2.conf" TM_RUN="$RUN" MONO_IOMAP=all

make_token() {
  rm -rf "$RUN"; mkdir -p "$RUN/tokens" "$RUN/ca/newcerts"
  printf 'directories.tokendir = %s/tokens\nobjectstore.backend = file\nlog.level = ERROR\n' "$RUN" > "$SOFTHSM2_CONF"
  softhsm2-util --init-token --free --label "NORVOVAN Token" --pin $USER_PIN --so-pin $SO_PIN >/dev/null

  # The test CA: a root and the issuing CA under it, kept as an openssl "ca" database.
  local ca="$RUN/ca"
  touch "$ca/index.txt"; echo 1000 > "$ca/serial"
  openssl req -x509 -newkey rsa:2048 -nodes -keyout "$ca/root.key" -out "$ca/root.crt" -days 3650 \
    -subj "/C=VN/O=NORVOVAN Test/CN=NORVOVAN Test Root CA" \
    -addext "basicConstraints=critical,CA:true" -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -keyout "$ca/ca.key" -out "$ca/ca.csr" -subj "/C=VN/O=NORVOVAN Test/CN=NORVOVAN Test CA" 2>/dev/null
  printf 'basicConstraints=critical,CA:true\nkeyUsage=critical,keyCertSign,cRLSign,digitalSignature\nsubjectKeyIdentifier=hash\nauthorityKeyIdentifier=keyid\nauthorityInfoAccess=caIssuers;URI:http://127.0.0.1:%s/root.cer\n' $PORT > "$ca/ca.ext"
  openssl x509 -req -in "$ca/ca.csr" -CA "$ca/root.crt" -CAkey "$ca/root.key" -set_serial 0x$(openssl rand -hex 8) -days 3650 -extfile "$ca/ca.ext" -out "$ca/ca.crt" 2>/dev/null
  openssl x509 -in "$ca/root.crt" -outform DER -out "$ca/root.cer"
  openssl x509 -in "$ca/ca.crt" -outform DER -out "$ca/ca.cer"
  cat > "$ca/ca.cnf" <<CNF
[ ca ]
default_ca = testca
[ testca ]
dir = $ca
database = \$dir/index.txt
new_certs_dir = \$dir/newcerts
serial = \$dir/serial
certificate = \$dir/ca.crt
private_key = \$dir/ca.key
default_md = sha256
default_days = 365
policy = policy_any
x509_extensions = usr_cert
unique_subject = no
string_mask = utf8only
[ policy_any ]
countryName = optional
commonName = supplied
[ usr_cert ]
basicConstraints = CA:false
keyUsage = critical, digitalSignature, nonRepudiation, keyEncipherment
authorityInfoAccess = OCSP;URI:http://127.0.0.1:$PORT/ocsp, caIssuers;URI:http://127.0.0.1:$PORT/ca.cer
CNF

  # The token's first certificate: its key is made here, moved onto the token and deleted.
  local ee="$RUN/ee"
  openssl req -newkey rsa:2048 -nodes -keyout "$ee.key" -out "$ee.csr" -subj "/CN=x" 2>/dev/null
  openssl ca -batch -utf8 -config "$ca/ca.cnf" -in "$ee.csr" -out "$ee.crt" -subj "/C=VN/CN=CÔNG TY TNHH NORVOVAN TEST" 2>/dev/null
  openssl pkey -in "$ee.key" -outform DER -out "$ee.key.der"
  openssl pkey -in "$ee.key" -pubout -outform DER -out "$ee.pub.der"
  openssl x509 -in "$ee.crt" -outform DER -out "$ee.cer"
  local p11="pkcs11-tool --module /usr/lib/softhsm/libsofthsm2.so --login --pin $USER_PIN --id 01 --label NORVOVAN"
  $p11 --write-object "$ee.key.der" --type privkey >/dev/null 2>&1
  $p11 --write-object "$ee.pub.der" --type pubkey >/dev/null 2>&1
  $p11 --write-object "$ee.cer" --type cert >/dev/null 2>&1
  rm -f "$ee.key" "$ee.key.der" "$ee.csr"
  # The CA service's seed data, with this token's serial (known only now) as its customer's.
  local serial
  serial=$(pkcs11-tool --module /usr/lib/softhsm/libsofthsm2.so -L 2>/dev/null | awk '/serial num/ {print $NF; exit}')
  sed "s/@TOKEN_SERIAL@/$serial/" "$ROOT/stubs/Server/data.json" > "$RUN/data.json"
  echo "token: serial $serial, user PIN $USER_PIN, SO PIN $SO_PIN (SOFTHSM2_CONF=$SOFTHSM2_CONF)"
  echo "certificate: $(openssl x509 -in "$ee.crt" -noout -serial -subject -nameopt utf8)"
}

start() {
  make_token
  dotnet build "$ROOT/stubs/Server/Server.csproj" -v q -nologo >/dev/null
  nohup dotnet "$ROOT/stubs/Server/bin/Debug/net10.0/Server.dll" --urls "http://127.0.0.1:$PORT" > "$RUN/server.log" 2>&1 &
  echo $! > "$RUN/server.pid"
  for _ in $(seq 1 60); do curl -sf "http://127.0.0.1:$PORT/ca.cer" >/dev/null && break; sleep 0.5; done
  curl -sf "http://127.0.0.1:$PORT/ca.cer" >/dev/null || { cat "$RUN/server.log"; exit 1; }
  echo "server: http://127.0.0.1:$PORT (log $RUN/server.log)"
}

stop() {
  [ -f "$RUN/server.pid" ] && kill "$(cat "$RUN/server.pid")" 2>/dev/null || true
  rm -f "$RUN/server.pid"
}

case "${1:-}" in
  start) stop; start ;;
  stop) stop ;;
  test)
    dotnet build "$ROOT/TokenManager.sln" -nologo -v q
    stop; start; trap stop EXIT
    dotnet test "$ROOT/tests/Tests.csproj" --no-build -nologo ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
