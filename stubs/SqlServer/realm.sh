#!/bin/bash
# Stands in for the Windows domain (its Kerberos KDC) that integrated security logs in through: a throwaway
# MIT Kerberos realm in <workdir>, with the current user and the SQL Server service MSSQLSvc/localhost:1433
# (and MSSQLSvc/localhost), its KDC on a free loopback port, and a ticket for the current user.
# Needs Debian's krb5-kdc, krb5-user and krb5-admin-server (for kadmin.local).
# Usage: eval "$(stubs/SqlServer/realm.sh <workdir>)"     Stop the KDC: kill $(cat <workdir>/kdc.pid)
# Prints only the export lines; everything else goes to <workdir>/realm.log.
set -e
W=$(mkdir -p "$1" && cd "$1" && pwd)
REALM=SQLSTANDIN.TEST
USER_NAME=$(id -un)
exec 3>&1 >"$W/realm.log" 2>&1 </dev/null

[ -f "$W/kdc.pid" ] && kill "$(cat "$W/kdc.pid")" 2>/dev/null && sleep 1 || true
rm -f "$W"/principal* "$W"/stash "$W"/ccache "$W"/user.keytab "$W"/kdc.pid "$W"/kdc.log

PORT=60088
while (exec 4<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; do PORT=$((PORT + 1)); done

cat >"$W/krb5.conf" <<EOF
[libdefaults]
	default_realm = $REALM
	dns_lookup_kdc = false
	dns_lookup_realm = false
	dns_canonicalize_hostname = false
	rdns = false
	forwardable = true
[realms]
	$REALM = {
		kdc = 127.0.0.1:$PORT
	}
[domain_realm]
	localhost = $REALM
EOF
cat >"$W/kdc.conf" <<EOF
[realms]
	$REALM = {
		database_name = $W/principal
		key_stash_file = $W/stash
		acl_file = $W/kadm5.acl
		kdc_listen = 127.0.0.1:$PORT
		kdc_tcp_listen = 127.0.0.1:$PORT
	}
[logging]
	kdc = FILE:$W/kdc.log
EOF
: >"$W/kadm5.acl"
export KRB5_CONFIG=$W/krb5.conf KRB5_KDC_PROFILE=$W/kdc.conf KRB5CCNAME=FILE:$W/ccache

kdb5_util create -s -r "$REALM" -P "standin-master-$$"
for p in "$USER_NAME" MSSQLSvc/localhost:1433 MSSQLSvc/localhost; do
	kadmin.local -r "$REALM" -q "addprinc -randkey $p"
done
kadmin.local -r "$REALM" -q "ktadd -k $W/user.keytab $USER_NAME"
krb5kdc -r "$REALM" -P "$W/kdc.pid" 3>&-
for i in 1 2 3 4 5 6 7 8 9 10; do
	kinit -k -t "$W/user.keytab" "$USER_NAME@$REALM" && break
	sleep 1
done
klist

echo "export KRB5_CONFIG=$KRB5_CONFIG" >&3
echo "export KRB5CCNAME=$KRB5CCNAME" >&3
